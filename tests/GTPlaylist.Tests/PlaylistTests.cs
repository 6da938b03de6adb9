/*
 * Exercises the playlist generator end to end. Each test calls Run, which builds a throwaway bots
 * folder and calls MainClass.Main with input and output options plus the test's own options. Run
 * returns the lines of the written playlist, or null if none was written. It also leaves the
 * captured console text in strOutput and Main's return value in intState, so tests read those only
 * after a Run. Bots, Match and AssertWellFormed take a playlist line apart, so matches can be
 * compared regardless of order and corners.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

// Every test starts the program as a user does, through MainClass.Main, on a
// temporary folder of empty *.amx files, and reads the playlist file it writes.
public class PlaylistTests
{
  /// <summary>
  /// Console text of the latest Run; each call overwrites it.
  /// </summary>
  private string strOutput;
  /// <summary>
  /// Main's return value from the latest Run: zero after help, and ten for the five-bot deathmatch
  /// runs.
  /// </summary>
  private int intState;

  /// <summary>
  /// Each call uses a fresh GUID-named folder, so runs never see each other's bots or playlist.
  /// </summary>
  private string[] Run(string[] arrBots, params string[] args)
  {
    // relative, as the program takes a path that starts with "/" for an option
    string strDir = Path.GetRelativePath(Directory.GetCurrentDirectory(),
      Path.Combine(Path.GetTempPath(), "gtp-" + Guid.NewGuid().ToString("N")));
    string strFile = Path.Combine(strDir, "playlist.txt");
    Directory.CreateDirectory(Path.Combine(strDir, "bots"));
    foreach (string strBot in arrBots)
    {
      File.WriteAllText(Path.Combine(strDir, "bots", strBot + ".amx"), "");
    }
    // Console.Out is swapped for a StringWriter so messages can be checked; the finally puts it
    // back even if Main throws, so later output does not go into a stale writer.
    TextWriter objOut = Console.Out;
    StringWriter objWriter = new StringWriter();
    Console.SetOut(objWriter);
    try
    {
      intState = MainClass.Main(new[] { "/i", Path.Combine(strDir, "bots"), "/o", strFile }.Concat(args).ToArray());
    }
    finally
    {
      Console.SetOut(objOut);
    }
    strOutput = objWriter.ToString();
    // Null rather than an empty array marks that no file was written, which the help test relies
    // on.
    string[] arrLines = File.Exists(strFile) ? File.ReadAllLines(strFile) : null;
    Directory.Delete(strDir, true);
    return (arrLines);
  }

  /// <summary>
  /// "rookie,0,gunny,2," splits into five fields; the even indexes below the last give rookie and
  /// gunny, and the excluded last one is the empty field after the trailing comma.
  /// </summary>
  private static string[] Bots(string strLine)
  {
    string[] arrParts = strLine.Split(',');
    return (arrParts.Where((s, i) => i % 2 == 0 && i < arrParts.Length - 1).ToArray());
  }

  /// <summary>
  /// "gunny,2,alpha,0," and "alpha,1,gunny,3," both give "alpha,gunny", so the same match with
  /// other corners or order compares equal.
  /// </summary>
  private static string Match(string strLine)
  {
    return (string.Join(",", Bots(strLine).OrderBy(s => s)));
  }

  // each line is bot,corner,...,bot,corner, with distinct bots and corners
  private static void AssertWellFormed(string[] arrLines, int intTeams)
  {
    foreach (string strLine in arrLines)
    {
      string[] arrParts = strLine.Split(',');
      // Two teams give four fields plus the empty one after the trailing comma, so five.
      Assert.Equal(2 * intTeams + 1, arrParts.Length);
      Assert.Equal("", arrParts[arrParts.Length - 1]);
      string[] arrCorners = arrParts.Where((s, i) => i % 2 == 1).ToArray();
      Assert.All(arrCorners, c => Assert.InRange(int.Parse(c), 0, 3));
      Assert.Equal(intTeams, arrCorners.Distinct().Count());
      Assert.Equal(intTeams, Bots(strLine).Distinct().Count());
    }
  }

  private static readonly string[] FIVE = { "alpha", "bravo", "charlie", "delta", "echo" };

  [Fact]
  public void HelpPrintsUsageAndWritesNoPlaylist()
  {
    foreach (string strOption in new[] { "/h", "/?", "-h", "--help" })
    {
      Assert.Null(Run(FIVE, strOption));
      Assert.Equal(0, intState);
      Assert.Contains("Usage:", strOutput);
      Assert.Contains("/mm maxmatches", strOutput);
    }
  }

  [Fact]
  public void DeathmatchPlaysEveryCombinationOnce()
  {
    // Five bots make C(5,2)=10, C(5,3)=10 and C(5,4)=5 distinct matches.
    foreach (int intTeams in new[] { 2, 3, 4 })
    {
      string[] arrLines = Run(FIVE, "/t", intTeams.ToString());
      Assert.Equal(10, intState);
      Assert.Equal(intTeams == 4 ? 5 : 10, arrLines.Length);
      Assert.Equal(arrLines.Length, arrLines.Select(Match).Distinct().Count());
      AssertWellFormed(arrLines, intTeams);
    }
  }

  [Fact]
  public void RepetitionsPlayEveryCombinationAgainWithOtherCorners()
  {
    string[] arrLines = Run(FIVE, "/t", "2", "/r", "2");
    Assert.Equal(20, arrLines.Length);
    AssertWellFormed(arrLines, 2);
    string[] arrFirst = arrLines.Take(10).ToArray();
    string[] arrSecond = arrLines.Skip(10).ToArray();
    Assert.Equal(arrFirst.Select(Match).OrderBy(s => s), arrSecond.Select(Match).OrderBy(s => s));
    // No whole line repeats, so each pairing's second round differs in corners or order.
    Assert.Empty(arrFirst.Intersect(arrSecond));
  }

  [Fact]
  public void EnemyDeathmatchSetsEachBotAgainstEveryEnemyTeam()
  {
    // Two plain bots each meet three evil bots: 2×3=6 lines, with one non-evil bot per line.
    string[] arrLines = Run(new[] { "alpha", "bravo", "evil1", "evil2", "evil3" }, "/pl", "enemydeathmatch", "/ep", "evil", "/t", "2");
    Assert.Equal(6, arrLines.Length);
    Assert.Equal(6, arrLines.Select(Match).Distinct().Count());
    Assert.All(arrLines, l => Assert.Single(Bots(l), b => !b.StartsWith("evil")));
    AssertWellFormed(arrLines, 2);

    // three teams: one bot against every pair of enemies
    arrLines = Run(new[] { "alpha", "evil1", "evil2", "evil3", "evil4" }, "/pl", "enemydeathmatch", "/ep", "evil", "/t", "3");
    Assert.Equal(6, arrLines.Length);
    Assert.Equal(6, arrLines.Select(Match).Distinct().Count());
    Assert.All(arrLines, l => Assert.Equal("alpha", Bots(l)[0]));
    AssertWellFormed(arrLines, 3);
  }

  [Fact]
  public void ForcedBotsComeFirstInTheirOrder()
  {
    string[] arrLines = Run(new[] { "alpha", "gunny", "rookie", "zulu" }, "/t", "2", "/ftbf", "rookie,gunny");
    Assert.Equal("rookie,0,gunny,2,", arrLines[0]);
    Assert.Equal(6, arrLines.Length);
    // names that are not in the folder take no place in the order
    arrLines = Run(new[] { "alpha", "gunny", "rookie", "zulu" }, "/t", "2", "/ftbf", "x,y,z,w,rookie,gunny");
    Assert.Equal("rookie,0,gunny,2,", arrLines[0]);
  }

  [Fact]
  public void RandomizingReordersButKeepsTheMatches()
  {
    string[] arrPlain = Run(FIVE, "/t", "3");
    string[] arrLines = Run(FIVE, "/t", "3", "/rbl", "/rbem", "/rcem");
    Assert.Equal(arrPlain.Select(Match).OrderBy(s => s), arrLines.Select(Match).OrderBy(s => s));
    AssertWellFormed(arrLines, 3);
  }

  [Fact]
  public void MistakesInTheOptionsAreHandled()
  {
    // Asking for nine teams with five bots still gives four-team lines; an unparsable count also
    // falls back to four and warns.
    AssertWellFormed(Run(FIVE, "/t", "9"), 4);

    AssertWellFormed(Run(FIVE, "/t", "x"), 4);
    Assert.Contains("*** WARNING: /t value 'x' not useable. Integer expected.", strOutput);

    // An unknown generation type writes this single line as the whole playlist.
    Assert.Equal(new[] { "no such type of playlist generation" }, Run(FIVE, "/pl", "nosuchtype"));
  }

  [Fact]
  public void MaxMatchesKeepsTheBotsEven()
  {
    // Three matches of two teams use all six bots exactly once.
    string[] arrSix = { "a", "b", "c", "d", "e", "f" };
    string[] arrFull = Run(arrSix, "/t", "2");
    string[] arrLines = Run(arrSix, "/t", "2", "/mm", "3");
    Assert.Equal(3, arrLines.Length);
    Assert.Subset(arrFull.ToHashSet(), arrLines.ToHashSet());
    Assert.Equal(arrSix, arrLines.SelectMany(Bots).OrderBy(s => s));

    string[] arrFour = { "a", "b", "c", "d" };
    // Four bots, two repetitions give twelve lines; a limit of four keeps distinct lines where
    // every bot plays twice.
    arrFull = Run(arrFour, "/t", "2", "/r", "2");
    arrLines = Run(arrFour, "/t", "2", "/r", "2", "/mm", "4");
    Assert.Equal(4, arrLines.Length);
    Assert.Equal(4, arrLines.Distinct().Count());
    Assert.Subset(arrFull.ToHashSet(), arrLines.ToHashSet());
    Assert.All(arrLines.SelectMany(Bots).GroupBy(s => s), g => Assert.Equal(2, g.Count()));
    Assert.Equal(4, arrLines.SelectMany(Bots).Distinct().Count());

    // A limit above the number of matches leaves the playlist unchanged.
    Assert.Equal(arrFull, Run(arrFour, "/t", "2", "/r", "2", "/mm", "100"));
  }
}
