/*
 * Builds a text playlist of bot matches from the compiled bot files in a directory and writes it
 * to a file. generatePlaylist drives a fixed sequence: getBotLists reads file names into one or
 * two lists, processBotLists enumerates team combinations for each repetition and appends one
 * comma-separated line per match through printMatchLine, reducePlaylist can trim the result to
 * MaxMatches by greedy balancing, and WriteFile stores it. The bot lists, the playlist string and
 * the shared Random are instance state handed from step to step in that order. The numeric
 * properties clamp their values, but the constructor assigns fields directly without those checks.
 */
using System;
using System.IO;
using BaseFunctions;

namespace GunTactyx
{
  // --- USED CLASSES -------------------------------------------------

  public partial class GTPlaylist : BaseClass
  {

    // --- constants    
 
    // system informations -----------------------------------

    private const string INFOTXT_VERSION = "GUN-TACTYX Playlist 1.05";
    

    // --- names of option files ---------------------------------
    private const string OPTIONS_PREFIX = "options_";
    private const string OPTIONS_POSTFIX = ".ini";

    // --- members                   
    

    // dir where the bots are located
    private string              strBotDirName;
    // name of playlist file that is generated
    private string   		strPlaylistFileName;
    // playlist generation type
    private string              strPlaylistGeneration;
    // bots with these name prefix are the enemies
    private string		strEnemyPrefix;
    // mapnames
    private string		strMapNames;
    // package to use
    private string              strPackageName;
    // forces these bots to preset
    private string		strForceThisBotsFirst;   
    // number of teams
    private int 	  	intNumberOfTeams;
    // number of bots per team
    private int                 intNumberOfBots;
    // number of repetitions of each match with different corners
    private int                 intNumberOfRepetitions;
    // play time in seconds
    private int			intMatchTime;
    // maximum number of matches
    private int			intMaxMatches;
    // goal
    private int			intIndexGoal;
    // type of game
    private int			intIndexTypeOfGame;
    // randomize bot list
    private bool		blnRandomizeBotList;
    // randomize bots each match
    private bool		blnRandomizeBotsEachMatch;
    // randomize corners each match
    private bool		blnRandomizeCornersEachMatch;
    
    // bot lists
    private System.Collections.ArrayList	lstBotList1;
    /// <summary>
    /// With no enemy prefix, lstBotList1 holds every bot; with one, it holds the bots whose names
    /// lack the prefix, and lstBotList2 holds the prefixed ones.
    /// </summary>
    private System.Collections.ArrayList	lstBotList2;
    // playlist string
    private string				strPlaylist;
    // randomizer
    private Random	objRandom = new Random();
    
    
    
    
  // --- PUBLIC:

  public GTPlaylist() : this("", "", "", "", "", "", "", 0, 0, 0, 0, 0, 0, 0, false, false, false)
  {
  }
  
  /// <summary>
  /// Values are stored as given, bypassing the setters' ranges; the parameterless constructor
  /// passes zeros, so NumberOfTeams and NumberOfRepetitions start at 0 until set through their
  /// properties.
  /// </summary>
  public GTPlaylist(string strBotDirName, string strPlaylistFileName, string strPlaylistGeneration,
  	 string strEnemyPrefix, string strMapNames, string strPackageName, string strForceThisBotsFirst, int intNumberOfTeams, 
  	 int intNumberOfBots, int intMatchTime, int intIndexGoal, int intMaxMatches, int intIndexTypeOfGame, 
  	 int intNumberOfRepetitions, bool blnRandomizeBotList, 
  	 bool blnRandomizeCornersEachMatch, bool blnRandomizeBotsEachMatch)
  {
    this.strBotDirName            = strBotDirName;
    this.strPlaylistFileName      = strPlaylistFileName;
    this.strPlaylistGeneration    = strPlaylistGeneration;
    this.strEnemyPrefix           = strEnemyPrefix;
    this.strMapNames              = strMapNames;
    this.strPackageName           = strPackageName;
    this.strForceThisBotsFirst    = strForceThisBotsFirst;
    this.intNumberOfTeams         = intNumberOfTeams;
    this.intNumberOfBots          = intNumberOfBots;
    this.intMatchTime             = intMatchTime;
    this.intMaxMatches            = intMaxMatches;
    this.intIndexGoal             = intIndexGoal;
    this.intIndexTypeOfGame       = intIndexTypeOfGame;
    this.intNumberOfRepetitions   = intNumberOfRepetitions;
    this.blnRandomizeBotList      = blnRandomizeBotList;
    this.blnRandomizeBotsEachMatch    = blnRandomizeBotsEachMatch;
    this.blnRandomizeCornersEachMatch = blnRandomizeCornersEachMatch;

    lstBotList1                   = new System.Collections.ArrayList();
    lstBotList2                   = new System.Collections.ArrayList();
    strPlaylist                   = "";
  }



// version: -------------------------------------------------------------

    public string Version
    {
      get
      {
	return(INFOTXT_VERSION);
      }
    }
  
  
// bot directory: -------------------------------------------------------
    public string BotDirName
    {
      get
      {
	return(strBotDirName);
      }
      set
      {
      	strBotDirName = value;
      }
    }
  
// playlist file name: --------------------------------------------------
    public string PlaylistFileName
    {
      get
      {
	return(strPlaylistFileName);
      }
      set
      {
      	strPlaylistFileName = value;
      }
    }
  
// playlist generation: -------------------------------------------------
    public string PlaylistGeneration
    {
      get
      {
	return(strPlaylistGeneration);
      }
      set
      {
      	strPlaylistGeneration = value;
      }
    }
  
// enemy prefix: --------------------------------------------------------
    public string EnemyPrefix
    {
      get
      {
      	// An empty prefix is shown as "<nothing>" for display, such as the help text, while the
      	// field stays empty, so generation code, which reads the field, still sees no prefix.
      	if (strEnemyPrefix != "")
      	{
	  return(strEnemyPrefix);
	}
	return("<nothing>");
      }
      set
      {
      	strEnemyPrefix = value;
      }
    }

// forced bot first: ----------------------------------------------------
    public string ForceThisBotsFirst
    {
      get
      {
      	// Same display substitution as EnemyPrefix; forceBotOrder reads the raw field.
      	if (strForceThisBotsFirst != "")
      	{
	  return(strForceThisBotsFirst);
	}
	return("<nothing>");
      }
      set
      {
      	strForceThisBotsFirst = value;
      }
    }

// map names: -----------------------------------------------------------
    
    public string MapNames
    {
      get
      {
	return(strMapNames);
      }
      set
      {
      	strMapNames = value;
      }
    }

// package name:---------------------------------------------------------

    public string PackageName
    {
      get
      {
	return(strPackageName);
      }
      set
      {
      	strPackageName = value;
      }
    }

// number of teams: ----------------------------------------------

    public int NumberOfTeams
    {
      get
      {
	return(intNumberOfTeams);
      }
      set
      {
      	// Clamped to 2..4 because processBotLists has four team slots and four corners; 7 becomes
      	// 4 and 1 becomes 2.
      	if (value > 4)
      	{
      	  intNumberOfTeams = 4;
      	  return;
      	}
      	if (value < 2)
      	{
      	  intNumberOfTeams = 2;
      	  return;
      	}
	intNumberOfTeams = value;
      }
    }

// number of bots: ----------------------------------------------

    public int NumberOfBots
    {
      get
      {
	return(intNumberOfBots);
      }
      set
      {
      	if (value < 1)
      	{
      	  intNumberOfBots = 1;
      	  return;
      	}
	intNumberOfBots = value;
      }
    }
    
// number of repetitions: ----------------------------------------------

    public int NumberOfRepetitions
    {
      get
      {
	return(intNumberOfRepetitions);
      }
      set
      {
      	if (value < 1)
      	{
      	  intNumberOfRepetitions = 1;
      	  return;
      	}
	intNumberOfRepetitions = value;
      }
    }

// match time: ----------------------------------------------------------

    public int MatchTime
    {
      get
      {
	return(intMatchTime);
      }
      set
      {
      	if (value < 1)
      	{
      	  intMatchTime = 1;
      	  return;
      	}
      	intMatchTime = value;
      }
    }

// max matches: ---------------------------------------------------------

    public int MaxMatches
    {
      get
      {
	return(intMaxMatches);
      }
      set
      {
      	// Zero means no limit, because generatePlaylist calls reducePlaylist only when this is
      	// positive.
      	if (value < 0)
      	{
      	  intMaxMatches = 0;
      	  return;
      	}
      	intMaxMatches = value;
      }
    }

// game goal index: -----------------------------------------------------

    public int IndexGoal
    {
      get
      {
	return(intIndexGoal);
      }
      set
      {
      	// Clamped to 0..2, e.g. -1 becomes 0 and 5 becomes 2.
      	if (value < 0)
      	{
      	  intIndexGoal = 0;
      	  return;
      	}
      	if (value > 2)
      	{
      	  intIndexGoal = 2;
      	  return;
      	}
      	intIndexGoal = value;
      }
    }
    
// type of game index: --------------------------------------------------
      
    public int IndexTypeOfGame
    {
      get
      {
	return(intIndexTypeOfGame);
      }
      set
      {
      	if (value < 0)
      	{
      	  intIndexTypeOfGame = 0;
      	  return;
      	}
      	if (value > 2)
      	{
      	  intIndexTypeOfGame = 2;
      	  return;
      	}
      	intIndexTypeOfGame = value;
      }
    }

// randomize bot list: --------------------------------------------------

    public bool RandomizeBotList
    {
      get
      {
	return(blnRandomizeBotList);
      }
      set
      {
      	blnRandomizeBotList = value;
      }
    }

// randomize bots each match: --------------------------------------------------

    public bool RandomizeBotsEachMatch
    {
      get
      {
	return(blnRandomizeBotsEachMatch);
      }
      set
      {
      	blnRandomizeBotsEachMatch = value;
      }
    }

// randomize corners each match: --------------------------------------------------

    public bool RandomizeCornersEachMatch
    {
      get
      {
	return(blnRandomizeCornersEachMatch);
      }
      set
      {
      	blnRandomizeCornersEachMatch = value;
      }
    }
    
// generate playlist: ----------------------------------------

    public void generatePlaylist()
    {
      // Order matters: processBotLists reads the lists that getBotLists fills, and reducePlaylist
      // parses the string that processBotLists builds.
      getBotLists();
      processBotLists();
      if (intMaxMatches > 0)      
      {
      	// Reduction is skipped for enemydeathmatch with a prefix, since reducePlaylist counts only
      	// bots from lstBotList1 while those lines also name bots from lstBotList2.
      	if ((strEnemyPrefix == "") || (strPlaylistGeneration != "enemydeathmatch"))
      	{
	  reducePlaylist();
	}
      }
      // The boolean result is not examined; a failed write shows up only as ReturnState 22.
      WriteFile(strPlaylistFileName, strPlaylist);
    }



// --- PRIVATE:

    private void writeOptionsFile()
    {
    }
    


// print line of playlist: ----------------------------------------------
    private void printMatchLine(string[] arrBots, int[] arrCorners)
    {
      // Each match becomes a line "bot,corner,bot,corner,..." with a trailing comma, where team j
      // starts at arrCorners[j] and empty team slots are skipped; teams a,b,"","" with corners
      // 0,2,1,3 give "a,0,b,2,".
      string	strResult;
      string[]	arrMaps;
      int	i;
      int	j;
      
      if (blnRandomizeCornersEachMatch == true)
      {
      	// The shuffle works on the caller's array in place, so the shuffled corner order carries
      	// over to the next match of the same repetition until the switch in processBotLists resets
      	// it.
      	arrCorners = randCorners(arrCorners);
      }
      
      if (blnRandomizeBotsEachMatch == true)
      {      
      	// Empty slots are shuffled along with the bots, so with two teams a bot may land at index
      	// 2 or 3 and take that slot's corner.
      	arrBots = randBots(arrBots);
      }

      // One identical line is appended per comma-separated entry in MapNames, so "plaza,dust"
      // writes each match twice.
      arrMaps = strMapNames.Split(',');
      for (i = 0 ; i < arrMaps.Length ; i++)
      {
	strResult = "";
      	arrMaps[i].Trim();
      	
	for (j = 0 ; j < arrBots.Length ; j++)
	{
	  if (arrBots[j] != "")
	  {
	    strResult += arrBots[j] + ","; 
	    strResult += arrCorners[j] + ",";
	  }
	}
	
	strPlaylist += strResult + "\n";
      }
    }


// make combination of bot lists: ---------------------------------------
    private void processBotLists()
    {
      // clear old list
      strPlaylist = "";

      // another repetition?
      int   anotherRepetitionCounter;
      
      // arrays for the 4 avaiable teams
      string[]  arrTeams = new string[4];
      
      // corners
      int[] arrCorners = new int[4];
            
      // Every repetition regenerates all combinations, so the playlist length is repetitions ×
      // combinations × map entries.
      for (anotherRepetitionCounter = 0 ; anotherRepetitionCounter < intNumberOfRepetitions ; anotherRepetitionCounter++)
      {
	// give some feedback of progress...
	Console.Write("R");
	
  	// SHORT matrix of all competing corners ------------
	// switch every repetition...
	switch (anotherRepetitionCounter % 4)
	{
	  // The corner layout cycles with period four: repetition 5 uses 5 % 4 = 1, giving corners
	  // 1,2,0,3 to teams 0..3.
	  case 0:
		arrCorners[0] = 0;
		arrCorners[1] = 2;
		arrCorners[2] = 1;
	        arrCorners[3] = 3;
	        break;
	  case 1:
		arrCorners[0] = 1;
		arrCorners[1] = 2;
		arrCorners[2] = 0;
	        arrCorners[3] = 3;
	        break;
	  case 2:
		arrCorners[0] = 2;
		arrCorners[1] = 1;
		arrCorners[2] = 0;
	        arrCorners[3] = 3;
	        break;
	  case 3:
		arrCorners[0] = 3;
		arrCorners[1] = 1;
		arrCorners[2] = 0;
	        arrCorners[3] = 2;
	        break;
	}
	
	
	// now make combination of all botlists...
	if ((strPlaylistGeneration == "deathmatch") || ((strPlaylistGeneration == "enemydeathmatch") && (strEnemyPrefix == "")))
	{
	  // try all combinations and output offset listbotlist
	  // as preparation for loop
	  int[] arrIndex = new int[4];
	  // arrIndex holds the list positions of the bots in teams 0..3 and is kept strictly
	  // increasing, so each unordered combination is produced once; arrMax[k] is the last position
	  // slot k may reach, e.g. 2,3,4,5 for 6 bots and 4 teams.
	  int[] arrMax = new int[4];
	  arrIndex[0] = 0;
	  arrIndex[1] = 1;
	  arrIndex[2] = 2;
	  arrIndex[3] = 3;
	  arrMax[0] = lstBotList1.Count - intNumberOfTeams;//LIST1
	  arrMax[1] = lstBotList1.Count - (intNumberOfTeams - 1);
	  arrMax[2] = lstBotList1.Count - (intNumberOfTeams - 2);
	  arrMax[3] = lstBotList1.Count - (intNumberOfTeams - 3);

	  // Unused slots are parked past the end with limits equal to their positions, so their <
	  // tests stay false and they never advance; with 3 teams slot 3 and arrMax[3] are both Count.
	  if (intNumberOfTeams == 3)
	  {
	    arrIndex[3] = lstBotList1.Count + 0;//LIST1
	  }
	  if (intNumberOfTeams == 2)
	  {
	    arrIndex[2] = lstBotList1.Count + 0;//LIST1
	    arrIndex[3] = lstBotList1.Count + 1;//LIST1
	  }
	
	  // Slot 0 is tested with <= so the final combination (2,3,4,5 for 6 bots) still prints; after
	  // it slot 0 steps past its limit and every test fails.
	  while ((arrIndex[0] <= arrMax[0]) || (arrIndex[1] < arrMax[1]) || 
		 (arrIndex[2] < arrMax[2]) || (arrIndex[3] < arrMax[3]))
	  {
	    arrTeams[0] = lstBotList1[arrIndex[0]].ToString();//LIST1
	    arrTeams[1] = lstBotList1[arrIndex[1]].ToString();//LIST1
	    if (intNumberOfTeams >= 3)
	    {
	      arrTeams[2] = lstBotList1[arrIndex[2]].ToString();//LIST1
	    } 
	    else 
	    {
	      arrTeams[2] = ""; //LIST1
	    }
	    if (intNumberOfTeams == 4)
	    {
	      arrTeams[3] = lstBotList1[arrIndex[3]].ToString();//LIST1
	    } 
	    else
	    {
	      arrTeams[3] = ""; //LIST1
	    }
	    printMatchLine(arrTeams, arrCorners);

	    
	    
	    // now change indizes...
	    if (arrIndex[3] < arrMax[3])
	    {
	      // Indices advance like an odometer: the last active slot counts up, and when it is
	      // exhausted an earlier slot steps and each later slot restarts one above its
	      // predecessor. With 5 bots and 4 teams this visits 0123, 0124, 0134, 0234, 1234, which
	      // is C(5,4) = 5 matches.
	      arrIndex[3]++;
	    } 
	    else
	    {
	      if (arrIndex[2] < arrMax[2])
	      {
	        arrIndex[2]++;
	      }
	      else
	      {
	        if (arrIndex[1] < arrMax[1])
		{
		  // A dot marks progress each time the second slot advances.
		  Console.Write(".");
		  arrIndex[1]++;
		}
		else
		{
		  if (arrIndex[0] <= arrMax[0])
		  {
		    arrIndex[0]++;
		  }
		  if (intNumberOfTeams >=2)
		  {
		    arrIndex[1] = arrIndex[0] + 1;
		  }
		}
		if (intNumberOfTeams >= 3)
		{
		  arrIndex[2] = arrIndex[1] + 1;
		}
	      }
	      if (intNumberOfTeams == 4)
	      {
	        arrIndex[3] = arrIndex[2] + 1;
	      }
	   }
	 }
       }
       else if ((strPlaylistGeneration == "enemydeathmatch") && (strEnemyPrefix != ""))
       {      
	 // try all combinations and output offset listbotlist
	 // as preparation for loop
	int[] arrIndex = new int[3];
	int[] arrMax = new int[3];
	// Team 0 is a bot from lstBotList1 and the other teams are an increasing combination of
	// NumberOfTeams - 1 bots from lstBotList2; limits of unused enemy slots are set to 0 so they
	// never advance.
	arrMax[0] = lstBotList2.Count - (intNumberOfTeams - 1);//LIST2
	arrMax[1] = lstBotList2.Count - (intNumberOfTeams - 2);//LIST2
	arrMax[2] = lstBotList2.Count - (intNumberOfTeams - 3);//LIST2

	if (intNumberOfTeams == 3)
	{
	  arrMax[2] = 0;//LIST2
        }
	if (intNumberOfTeams == 2)
	{
	  arrMax[1] = 0;//LIST2
	  arrMax[2] = 0;//LIST2
	}

	// Each regular bot gets the full enemy enumeration, so 3 regular bots, 4 enemies and 3 teams
	// give 3 × C(4,2) = 18 matches per repetition and map entry.
	for (int i = 0 ; i < lstBotList1.Count ; i++)//LIST1
        {
	  // Enemy indices restart for every regular bot.
	  arrIndex[0] = 0;
	  arrIndex[1] = 1;
	  arrIndex[2] = 2;
	  // loops starting
	  while ((arrIndex[0] <= arrMax[0]) || (arrIndex[1] < arrMax[1]) || 
		 (arrIndex[2] < arrMax[2]))
	  {
	    arrTeams[0] = lstBotList1[i].ToString();//LIST1
	    arrTeams[1] = lstBotList2[arrIndex[0]].ToString();//LIST2
	    if (intNumberOfTeams >= 3)
	    {
	      arrTeams[2] = lstBotList2[arrIndex[1]].ToString();//LIST2
	    } 
	    else 
	    {
	      arrTeams[2] = ""; //LIST1
	    }
	    if (intNumberOfTeams == 4)
	    {
	      arrTeams[3] = lstBotList2[arrIndex[2]].ToString();//LIST2
	    } 
	    else
	    {
	      arrTeams[3] = ""; //LIST1
	    }
	  
	    printMatchLine(arrTeams, arrCorners);
	    

	    // now change indizes...
	    if (arrIndex[2] < arrMax[2])
	    {
	      arrIndex[2]++;
	    } 
	    else
	    {
	      if (arrIndex[1] < arrMax[1])
	      {
		arrIndex[1]++;
	      }
	      else
	      {
	        if (arrIndex[0] <=arrMax[0])
		{
		  Console.Write(".");
		  arrIndex[0]++;
		}
		if (intNumberOfTeams >= 2)
		{
		  arrIndex[1] = arrIndex[0] + 1;
		}
	      }
	      if (intNumberOfTeams >= 3)
	      {
	        arrIndex[2] = arrIndex[1] + 1;
	      }
	    }
	  }	
        }
      }
      else
      {
	// For an unknown generation type this text becomes the whole playlist and is written to the
	// output file.
	strPlaylist = "no such type of playlist generation";
      }
    }
    Console.Write("\n");
  }



// randomize corners: ---------------------------------------------------

  private int[] randCorners(int[] arrCorners)
  {
    // Draws the four values in random order without replacement and writes them back into the same
    // array, which is both modified and returned.
    int i;
    int j = 0;
    System.Collections.ArrayList	lstTempList = new System.Collections.ArrayList();
    lstTempList.Add(arrCorners[0]);
    lstTempList.Add(arrCorners[1]);
    lstTempList.Add(arrCorners[2]);
    lstTempList.Add(arrCorners[3]);
    while(lstTempList.Count > 0)
    {
      i = objRandom.Next(0, lstTempList.Count);
      arrCorners[j] = (int)lstTempList[i];
      lstTempList.RemoveAt(i);
      j++;
    }
    return (arrCorners);
  }


// randomize bots each match: ---------------------------------------------------

  private string[] randBots(string[] arrBots)
  {
    // Shuffles all four slots in place, empty ones included, the same way randCorners does.
    int i;
    int j = 0;
    System.Collections.ArrayList	lstTempList = new System.Collections.ArrayList();
    lstTempList.Add(arrBots[0]);
    lstTempList.Add(arrBots[1]);
    lstTempList.Add(arrBots[2]);
    lstTempList.Add(arrBots[3]);
    while(lstTempList.Count > 0)
    {
      i = objRandom.Next(0, lstTempList.Count);
      arrBots[j] = lstTempList[i].ToString();
      lstTempList.RemoveAt(i);
      j++;
    }
    return (arrBots);
  }


// randomize bot list: ---------------------------------------------------

  private System.Collections.ArrayList randBotList(System.Collections.ArrayList lstList)
  {
    // Moves items out of lstList one at random at a time, leaving the passed list empty; callers
    // must keep the returned list, whose items are strings.
    int i;
    System.Collections.ArrayList	lstTempList = new System.Collections.ArrayList();
    while(lstList.Count > 0)
    {
      i = objRandom.Next(0, lstList.Count);
      lstTempList.Add(lstList[i].ToString());
      lstList.RemoveAt(i);
    }
    return (lstTempList);
  }


// force bot order: ---------------------------------------------------

  private System.Collections.ArrayList forceBotOrder(System.Collections.ArrayList lstList)
  {
    // Each named bot found in the list is moved to the next front position, so forced bots appear
    // first in the given order, and names not found take no position. Example: [c,a,b] with "b,a"
    // becomes [b,c,a], then [b,a,c]. Names are matched exactly as split, so a space after a comma
    // stops that name from matching.
    string[]	arrBotList;
    arrBotList = strForceThisBotsFirst.Split(',');
    int		i;
    int		j;
    int		intFound = 0;
    string	strTemp;
    for (j = 0 ; j < arrBotList.Length ; j++)
    {
      strTemp = arrBotList[j];
      
      i = lstList.IndexOf(strTemp);
      if ((i != intFound) && (i >= 0) && (i < lstList.Count))
      {
	lstList.RemoveAt(i);
	lstList.Insert(intFound, strTemp);
      }
      if (i >= 0)
      {
	intFound++;
      }
    }
    return (lstList);
  }

// reduce playlist: -----------------------------------------------------

    private void reducePlaylist()
    {
      // Each non-empty line splits into bot/corner pairs plus a final empty element from the
      // trailing comma.
      string[]	arrLines = strPlaylist.Split('\n');
      string[]	arrLine;
      System.Collections.ArrayList	lstLines = new System.Collections.ArrayList();
      System.Collections.Hashtable	objMatchCount = new System.Collections.Hashtable();
      string	strResult = "";
      int	intBest;
      int	intBestSum;
      int	intSum;
      int	i;
      int	j;
      int	k;

      for (i = 0 ; i < arrLines.Length ; i++)
      {
        if (arrLines[i] != "")
        {
          lstLines.Add(arrLines[i].Split(','));
        }
      }
      // Nothing is trimmed when the playlist already fits.
      if (lstLines.Count <= intMaxMatches)
      {
        return;
      }
      // Counts are keyed by lstBotList1 names, so every bot on a line must come from that list for
      // the int casts below to work.
      foreach (string strBot in lstBotList1)
      {
        objMatchCount[strBot] = 0;
      }

      // give some feedback of progress...
      Console.Write("M");

      // keep the match whose bots played least so far...
      for (j = 0 ; j < intMaxMatches ; j++)
      {
        // Greedy pick: the line whose bots have played fewest matches so far wins, and the strict
        // < keeps the earliest line on ties. With counts a=1, b=0, c=0, "a,0,b,2," sums to 1 and
        // "b,0,c,2," to 0, so the latter is kept and b and c rise to 1.
        intBest = 0;
        intBestSum = int.MaxValue;
        for (i = 0 ; i < lstLines.Count ; i++)
        {
          arrLine = (string[])lstLines[i];
          intSum = 0;
          // Stepping by 2 up to Length - 1 visits only the bot names at even positions, skipping
          // corners and the trailing empty element.
          for (k = 0 ; k < arrLine.Length - 1 ; k += 2)
          {
            intSum += (int)objMatchCount[arrLine[k]];
          }
          if (intSum < intBestSum)
          {
            intBest = i;
            intBestSum = intSum;
          }
        }
        arrLine = (string[])lstLines[intBest];
        for (k = 0 ; k < arrLine.Length - 1 ; k += 2)
        {
          objMatchCount[arrLine[k]] = (int)objMatchCount[arrLine[k]] + 1;
        }
        // Joining with the trailing empty element restores the trailing comma; kept lines come out
        // in pick order, not in their former order.
        strResult += String.Join(",", arrLine) + "\n";
        lstLines.RemoveAt(intBest);
      }
      strPlaylist = strResult;
      Console.Write("\n");
    }

// get bot lists: -------------------------------------------------------

    private void getBotLists()
    {
      // Only *.amx files in the directory are taken as bots.
      DirectoryInfo objDirInfo = new DirectoryInfo(strBotDirName);
      FileInfo[] arrFileInfo = objDirInfo.GetFiles("*.amx");
      foreach(FileInfo objFileInfo in arrFileInfo)
      {
	// All dot-separated parts but the extension are joined without dots, so "my.bot.amx" becomes
	// "mybot".
	string[] arrNameParts = objFileInfo.Name.Split('.');
	string	strNameWithoutExtension = "";
	for (int i = 0; i < (arrNameParts.Length - 1) ; i++)
        {
          strNameWithoutExtension = strNameWithoutExtension + arrNameParts[i];
        }
        if (strEnemyPrefix == "")
	{
	  lstBotList1.Add(strNameWithoutExtension);
	}
	else
	{
      	  // The prefix test is case-sensitive.
      	  if(!strNameWithoutExtension.StartsWith(strEnemyPrefix))
      	  {
	    lstBotList1.Add(strNameWithoutExtension);
          }
	  else
	  {
	    lstBotList2.Add(strNameWithoutExtension);
	  }
	}
      }
      if (blnRandomizeBotList == true)
      {
	// With a prefix only the enemy list is shuffled, and lstBotList1 keeps directory order.
	if (strEnemyPrefix == "")
	{
	  lstBotList1 = randBotList(lstBotList1);
	}
	else
	{
	  lstBotList2 = randBotList(lstBotList2);
	}
      }
      // Forcing runs after the shuffle so the named bots stay in front; it applies to lstBotList1
      // only.
      if (strForceThisBotsFirst.Trim() != "")
      {
	lstBotList1 = forceBotOrder(lstBotList1);
      }
    }
    
  }  

} // end of namespace GunTactyx

/* end of GunTactyx/GTPlaylist.cs */
