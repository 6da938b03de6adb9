/*
 * Gives derived tool classes a shared status code plus console-message and whole-file helpers that
 * report failure through that code instead of throwing. Every failure path overwrites
 * intReturnState, so callers read ReturnState after an operation to learn how it went. LoadFile
 * returns an empty string both for an empty file and for a failed read, so the status is the only
 * way to tell the two apart.
 */
using System;
using System.IO;
using System.Text;


namespace BaseFunctions
{

  // --- USED CLASSES -------------------------------------------------

  public class BaseClass
  {

    // --- constants    

    protected const string   ERRTXT_DOTNET_SECURITY_PROBLEM = "Maybe the .NET security settings do not allow this. Please read the README for possible solutions.";


    // --- return codes

    protected const int   STATECODE_OK                       = 0;
    protected const int   STATECODE_OBJECT_INITIALIZED       = 10;
    protected const int   STATECODE_NOTHING_DONE             = 11;
    protected const int   STATECODE_CANNOT_READ_FILE         = 20;
    protected const int   STATECODE_FILE_NOT_FOUND           = 21;
    protected const int   STATECODE_CANNOT_WRITE_FILE        = 22;
    protected const int   STATECODE_FILE_MALFORMED           = 23;
    protected const int   STATECODE_CANNOT_CREAT_DIR         = 24;


    // --- members

    protected string                               DIR_SEP;


    protected int                                  intReturnState;
    protected System.Globalization.NumberFormatInfo   nfi;


    // --- public


// our own constructor: -------------------------------------------------

    public BaseClass()
    {
      // Kept as a string so path parts can be joined by plain concatenation, e.g. "bots" + DIR_SEP
      // + "x.amx".
      DIR_SEP = Path.DirectorySeparatorChar.ToString();
      // A new NumberFormatInfo does not follow the machine's culture, so fixing '.' and 4 decimals
      // gives derived classes the same number formatting on any locale.
      nfi = new System.Globalization.NumberFormatInfo();
      nfi.NumberDecimalSeparator = ".";
      nfi.NumberDecimalDigits = 4;

      // Neither file helper sets a value on success, so after a good write ReturnState still reads
      // 10, not STATECODE_OK.
      intReturnState = STATECODE_OBJECT_INITIALIZED;

    }


// ReturnState get: -----------------------------------------------------
    public int ReturnState
    {
      get
      {
	return(intReturnState);
      }
      // Lets callers reset or set the status before the next operation.
      set
      {
	intReturnState = value;
      }
    }

    
// error message shown: -------------------------------------------------

    public void ExceptionMessage(string strMsg, int intReturncode)
    {
      System.Console.WriteLine("Exception caught: " + strMsg);
      // Overwrites any earlier status, so ReturnState holds only the most recent reported
      // condition.
      intReturnState = intReturncode;
      return;
    }


    public void NormalMessage(string strMsg, int intReturncode)
    {
      System.Console.WriteLine(strMsg);
      intReturnState = intReturncode;
      return;
    }

    
// writes a file: -------------------------------------------------------

    public bool WriteFile(string strFile, string strString)
    {
      StreamWriter objWriter;

      try
      {
	// Passing false truncates an existing file; the encoding matches the one LoadFile uses, so a
	// written file reads back the same way.
	objWriter = new StreamWriter(strFile, false, Encoding.Default);
	objWriter.Write(strString);
	objWriter.Close();
      }
      catch
      {
	// Any exception, such as a missing directory or denied access, becomes status 22 and a false
	// result.
	ExceptionMessage(String.Format("Cannot write the file '{0}'!\n{1}", strFile, ERRTXT_DOTNET_SECURITY_PROBLEM), STATECODE_CANNOT_WRITE_FILE);
	return(false);
      }

      return (true);
    }

    
// loads a file: --------------------------------------------------------

    public string LoadFile(string strFile)
    {
      string strResult;

      StreamReader objReader;

      try
      {
	objReader = new StreamReader(strFile, Encoding.Default);
	strResult = objReader.ReadToEnd();
	objReader.Close();
      }
      catch
      {
	// On failure status becomes 20 and "" is returned.
	ExceptionMessage(String.Format("Cannot read the file '{0}'!\n{1}", strFile, ERRTXT_DOTNET_SECURITY_PROBLEM), STATECODE_CANNOT_READ_FILE);
	return("");
      }
      return (strResult);
    }

  }


} // end of namespace BaseFunctions


/* end of BaseFunctions/BaseClass.cs */
