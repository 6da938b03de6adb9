/*
 * Runs the playlist generator from the command line: it sets defaults on a GTPlaylist through its
 * property setters, overrides them from the arguments, generates and writes the playlist, and
 * returns the object's ReturnState as the process exit code. Asking for help prints the usage and
 * returns 0 before anything is generated.
 */
using System;
using GunTactyx;

class MainClass
{
  public static int Main(string[] args)
  {
    GTPlaylist  gtp;
    int         i;

    // The parameterless constructor leaves every setting zero or empty; the setters below apply
    // their clamps, so values such as NumberOfRepetitions start in range.
    gtp = new GTPlaylist();
    Console.WriteLine("{0}", gtp.Version);
    Console.WriteLine("(c) 2004 by John Sample [http://www.sample-site.example]\n");
    Console.WriteLine("This program is freeware and comes with ABSOLUTELY NO WARRANTY!\n"); 
    gtp.BotDirName            = "bots";
    gtp.PlaylistFileName      = "playlist.txt";
    gtp.PlaylistGeneration    = "deathmatch";
    // An empty prefix puts every bot in one list, and plain deathmatch runs.
    gtp.EnemyPrefix           = "";
    gtp.ForceThisBotsFirst    = "";
    // 0 disables reduction of the match count.
    gtp.MaxMatches            = 0;
    gtp.NumberOfTeams         = 4;
    gtp.NumberOfRepetitions   = 1;
    gtp.RandomizeBotList      = false;
    gtp.RandomizeCornersEachMatch = false;
    gtp.RandomizeBotsEachMatch        = false;
    gtp.MapNames              = "plaza";
    gtp.PackageName           = "GUN-TACTYX";
    gtp.NumberOfBots          = 16;
    gtp.MatchTime             = 120;
    gtp.IndexGoal             = 1;
    gtp.IndexTypeOfGame       = 0;
		
    // Arguments are read left to right, a later occurrence of an option overrides an earlier one,
    // and unknown arguments are ignored.
    for (i = 0; i < args.Length; i++)
    {
      // Help prints the current settings, so options given before it show as defaults ("/t 3 /h"
      // lists 3 teams) and an empty prefix shows as "<nothing>"; returning here means nothing is
      // generated.
      if ((args[i] == "/h") || (args[i] == "/?") || (args[i] == "-h") || (args[i] == "--help"))
      {
        Console.WriteLine("It generates a GUN-TACTYX playlist.");
        Console.WriteLine("");
        Console.WriteLine("Usage:");
        Console.WriteLine("  playlist [options]");
        Console.WriteLine("");
        Console.WriteLine("Options:");
        Console.WriteLine("  /i dir - directory where the bots are located (default: " + gtp.BotDirName + ")");
        Console.WriteLine("  /o file - output file for the playlist (default: " + gtp.PlaylistFileName + ")");
        Console.WriteLine("  /t x - number of teams (2-4) (default: " + gtp.NumberOfTeams + ")");
        Console.WriteLine("  /r x - number of repetitions of each match (default: " + gtp.NumberOfRepetitions + ")");
        Console.WriteLine("  /ep prefix - nameprefix of an enemy type of bot (default: " + gtp.EnemyPrefix + ")");
        Console.WriteLine("  /pl type - type of playlist generation (default: " + gtp.PlaylistGeneration + ")");
        Console.WriteLine("");
        Console.WriteLine("  /mm maxmatches - maximum number of matches, 0=ignore (default: " + gtp.MaxMatches + ")");
        Console.WriteLine("");
        Console.WriteLine("  /ftbf list - force this bots used first");
        Console.WriteLine("               bots have to be seperated by comma (default: " + gtp.ForceThisBotsFirst + ")");
        Console.WriteLine("");
        Console.WriteLine("  /rbl - Randomize used Bot List based on bot directory");
        Console.WriteLine("  /rbem  - Randomize Bots for Each Match");
        Console.WriteLine("  /rcem  - Randomize Corners for Each Match");
        Console.WriteLine("");
        Console.WriteLine("Available playlist generation types:");
        Console.WriteLine("  deathmatch - every possible combination is played");
        Console.WriteLine("  enemydeathmatch - all bots without enemy prefix fight alone against each");
        Console.WriteLine("                    combination of enemy bot teams with prefix (works only");
        Console.WriteLine("                    if the \"/ep\" option is used).");
        Console.WriteLine("");
        Console.WriteLine("Examples:");
        Console.WriteLine("  playlist /t 2 /r 2 /ep evil /pl enemydeathmatch");
        Console.WriteLine("  -> play deathmatch with two teams, repeat every match twice and allow only");
        Console.WriteLine("     teams combinations where at least one bot name contains the prefix \"evil\".");
        Console.WriteLine("");
        Console.WriteLine("  playlist /rbl /rbem /rcem /ftbf gunny,rookie");
        Console.WriteLine("  -> play deathmatch and randomize the used corners and the bot order for each");
        Console.WriteLine("     match but use \"gunny\" as first bot and second \"rookie\". The following");
        Console.WriteLine("     bot list order is randomized by the \"rbl\" option.");
        Console.WriteLine("");
        Console.WriteLine("  playlist /mm 1000 /r 2");
        Console.WriteLine("  -> play deathmatch two times and if there would be more than 1000 matches");
        Console.WriteLine("     using all bot combinations reduce the number of matches and try to");
        Console.WriteLine("     preserve the possibility to fight in an equal number of matches for each");
        Console.WriteLine("     bot.");
        Console.WriteLine("");
        return (0);
      }
      // A value option takes the next argument only if one exists and it does not start with '/'
      // after trimming; otherwise the option is ignored and that argument is read as an option in
      // the next pass. Since consumed values never start with '/', the later checks in the same
      // pass cannot match them.
      if ((args[i] == "/i") && ((i + 1) < args.Length) && (!args[i + 1].Trim().StartsWith("/")))
      {
        gtp.BotDirName = args[i + 1];
        i++;
      }
      if ((args[i] == "/o") && ((i + 1) < args.Length) && (!args[i + 1].Trim().StartsWith("/")))
      {
        gtp.PlaylistFileName = args[i + 1];
        i++;
      }
      if ((args[i] == "/pl") && ((i + 1) < args.Length) && (!args[i + 1].Trim().StartsWith("/")))
      {
        gtp.PlaylistGeneration = args[i + 1];
        i++;
      }
      if ((args[i] == "/t") && ((i + 1) < args.Length) && (!args[i + 1].Trim().StartsWith("/")))
      {
        try
        {
          // A non-integer prints a warning and keeps the previous value, yet the argument is still
          // consumed; out-of-range numbers are clamped by the setter, so "/t 9" gives 4 teams.
          gtp.NumberOfTeams = int.Parse(args[i + 1]);
        }
        catch 
        {
             Console.WriteLine("*** WARNING: " + args[i] + " value '" + args[i + 1] + "' not useable. Integer expected.");
        }
        i++;
      }
      if ((args[i] == "/b") && ((i + 1) < args.Length) && (!args[i + 1].Trim().StartsWith("/")))
      {
        try
        {
          // /b is accepted here although the help text does not list it.
          gtp.NumberOfBots = int.Parse(args[i + 1]);
        }
        catch
        {
             Console.WriteLine("*** WARNING: " + args[i] + " value '" + args[i + 1] + "' not useable. Integer expected.");
        }
        i++;
      }
      if ((args[i] == "/mt") && ((i + 1) < args.Length) && (!args[i + 1].Trim().StartsWith("/")))
      {
        try
        {
          gtp.MatchTime = int.Parse(args[i + 1]);
        }
        catch
        {
             Console.WriteLine("*** WARNING: " + args[i] + " value '" + args[i + 1] + "' not useable. Integer expected.");
        }
        i++;
      }
      if ((args[i] == "/mm") && ((i + 1) < args.Length) && (!args[i + 1].Trim().StartsWith("/")))
      {
        try
        {
          // A negative value such as "/mm -5" is stored as 0, which turns reduction off.
          gtp.MaxMatches = int.Parse(args[i + 1]);
        }
        catch
        {
             Console.WriteLine("*** WARNING: " + args[i] + " value '" + args[i + 1] + "' not useable. Integer expected.");
        }
        i++;
      }
      if ((args[i] == "/g") && ((i + 1) < args.Length) && (!args[i + 1].Trim().StartsWith("/")))
      {
        try
        {
          gtp.IndexGoal = int.Parse(args[i + 1]);
        }
        catch
        {
             Console.WriteLine("*** WARNING: " + args[i] + " value '" + args[i + 1] + "' not useable. Integer expected.");
        }
        i++;
      }
      if ((args[i] == "/tg") && ((i + 1) < args.Length) && (!args[i + 1].Trim().StartsWith("/")))
      {
        try
        {
          gtp.IndexTypeOfGame = int.Parse(args[i + 1]);
        }
        catch
        {
             Console.WriteLine("*** WARNING: " + args[i] + " value '" + args[i + 1] + "' not useable. Integer expected.");
        }
        i++;
      }
      if ((args[i] == "/r") && ((i + 1) < args.Length) && (!args[i + 1].Trim().StartsWith("/")))
      {
        try
        {
          gtp.NumberOfRepetitions = int.Parse(args[i + 1]);
        }
        catch                
        {
             Console.WriteLine("*** WARNING: " + args[i] + " value '" + args[i + 1] + "' not useable. Integer expected.");
        }
        i++;
      }
      if ((args[i] == "/ep") && ((i + 1) < args.Length) && (!args[i + 1].Trim().StartsWith("/")))
      {
        // Any text is taken as the prefix; enemydeathmatch needs a non-empty one, or it runs the
        // all-against-all enumeration instead.
        gtp.EnemyPrefix = args[i + 1];
        i++;
      }
      if ((args[i] == "/m") && ((i + 1) < args.Length) && (!args[i + 1].Trim().StartsWith("/")))
      {
        // Comma-separated; each entry repeats every match line once.
        gtp.MapNames = args[i + 1];
        i++;
      }
      if ((args[i] == "/pn") && ((i + 1) < args.Length) && (!args[i + 1].Trim().StartsWith("/")))
      {
        gtp.PackageName = args[i + 1];
        i++;
      }
      if ((args[i] == "/ftbf") && ((i + 1) < args.Length) && (!args[i + 1].Trim().StartsWith("/")))
      {
        // Give names separated by commas without spaces, because forceBotOrder compares them
        // untrimmed.
        gtp.ForceThisBotsFirst = args[i + 1];
        i++;
      }
      // Flags take no value and can appear anywhere among the options.
      if (args[i] == "/rbl")
      {
        gtp.RandomizeBotList = true;
      }
      if (args[i] == "/rbem")
      {
      	gtp.RandomizeBotsEachMatch = true;
      }
      if (args[i] == "/rcem")
      {
      	gtp.RandomizeCornersEachMatch = true;
      }
    }
    
    // Of the generation steps, only the final write reports through ReturnState.
    gtp.generatePlaylist();
    
    // After a successful run this is still 10, the value set by the BaseClass constructor; a
    // failed write gives 22.
    return(gtp.ReturnState);
  }
}
