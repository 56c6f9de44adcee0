/*
 * Shows text read from a file each time ToString runs: the whole file, one line, or a character
 * range of that line. The data is split on semicolons into path, line number, start position and
 * end position, each counted from 1, and a missing number means 0. Errors found while parsing are
 * kept in Output and shown instead of the file's text. Read failures are logged and replaced by a
 * load-failure message.
 */
using GALSANIX.Classes.Logger;
using GALSANIX.Properties;
using System;
using System.IO;

namespace GALSANIX.Classes.Placeholder
{
    public class PlaceholderFile : PlaceholderAbstract
    {
        internal string Output { get; set; }
        internal int LineNumber { get; set; }
        internal int StartPosition { get; set; }
        internal int EndPosition { get; set; }

        public PlaceholderFile(object data)
        {
            Output = "";
            string[] parameter;

            try
            {
                // Null data throws here, so Output holds the exception message and nothing else is
                // parsed.
                parameter = data.ToString().Split(';');
                Data = parameter[0];
            }
            catch (Exception e)
            {
                Logger.Logger.Error(string.Format(Resources.ERROR_PLACEHOLDER_GETINSTANCE, "File"), e.Message);

                Output = e.Message;

                return;
            }

            if (Data == null)
            {
                Output = Resources.PLACEHOLDER_FILE_ERROR_NO_FILENAME;
            }

            try
            {
                LineNumber = parameter.Length > 1 ? Convert.ToInt32(parameter[1]) : 0;
            }
            catch
            {
                Output = string.Format(Resources.PLACEHOLDER_FILE_ERROR_INVALID_ROW, parameter[1]);

                return;
            }

            try
            {
                StartPosition = parameter.Length > 2 ? Convert.ToInt32(parameter[2]) : 0;
            }
            catch
            {
                Output = string.Format(Resources.PLACEHOLDER_FILE_ERROR_INVALID_START, parameter[2]);

                return;
            }

            try
            {
                EndPosition = parameter.Length > 3 ? Convert.ToInt32(parameter[3]) : 0;
            }
            catch
            {
                Output = string.Format(Resources.PLACEHOLDER_FILE_ERROR_INVALID_STOP, parameter[3]);

                return;
            }

            // The end is checked only when it is given; "a.txt;2;5;3" is rejected because 3 comes
            // before 5.
            if (parameter.Length > 3 && EndPosition < StartPosition)
            {
                Output = string.Format(Resources.PLACEHOLDER_FILE_ERROR_INVALID_STOP, parameter[3]);
            }
        }

        public override void Refresh()
        {
            _ = ToString();
        }

        public override string ToString()
        {
            // An error found in the constructor is shown in place of the file's text.
            if (Data == null || Output.Length > 0)
            {
                return Output;
            }

            if (LineNumber == 0)
            {
                return ReadAllLines();
            }

            var content = ReadLine();

            try
            {
                if (EndPosition > 0)
                {
                    // Positions are 1-based and inclusive: start 2 and end 4 on "abcdef" give
                    // "bcd". A range past the end of the line is logged and gives empty text.
                    return content.Substring(StartPosition - 1, EndPosition - StartPosition + 1);
                }
                else if (StartPosition > 0)
                {
                    // With only a start given, the rest of the line from that position is
                    // returned.
                    return content.Substring(StartPosition - 1);
                }
            }
            catch (Exception e)
            {
                Logger.Logger.Error(string.Format(Resources.ERROR_PLACEHOLDER_TOSTRING, "File"), e.Message);

                return "";
            }

            return content;
        }

        private string ReadLine()
        {
            var line = "";

            try
            {
                using (StreamReader sr = new StreamReader(Data.ToString()))
                {
                    // Reading LineNumber times leaves the requested line, counted from 1; past the
                    // end of the file, ReadLine gives null.
                    for (int i = 0; i < LineNumber; i++)
                    {
                        line = sr.ReadLine();
                    }
                }

                return line;
            }
            catch (Exception e)
            {
                Logger.Logger.Error(string.Format(Resources.ERROR_PLACEHOLDER_TOSTRING, "File"), e.Message);
            }

            // On failure, the load-failure message naming the path is returned in place of the
            // line.
            return string.Format(Resources.PLACEHOLDER_FILE_ERROR_LOAD_FAILED, Data);
        }

        private string ReadAllLines()
        {
            try
            {
                return File.ReadAllText(Data.ToString());
            }
            catch (Exception e)
            {
                Logger.Logger.Error(string.Format(Resources.ERROR_PLACEHOLDER_TOSTRING, "File"), e.Message);
            }

            return string.Format(Resources.PLACEHOLDER_FILE_ERROR_LOAD_FAILED, Data);
        }
    }
}
