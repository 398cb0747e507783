/*
 * Writes comma-separated rows to a file through one shared StreamWriter that several methods open,
 * use and close. The expected order is: construct with a folder and file name, call AddCSVHeader
 * (or appendCSVFile to reopen an existing file), call AddEntry once per row, and finish with
 * saveCSVFile. Between entries, split_csv_ifMaxSize_exceed can close the current file once it
 * reaches a size limit and continue in a numbered sibling file, which gets the stored header
 * again. Each field passes through validate, which flattens whitespace and adds CSV quoting. Most
 * failures are logged and swallowed rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.IO;
using System.Text;
using Logger;

namespace CSVExport
{
    /// <summary>
    /// Holds the folder and file name that the CSVExport constructor joins into the output path;
    /// both start as empty strings.
    /// </summary>
    public class CSVExportParams
    {
        public string sDestinationPath;
        public string sFileName;
        public CSVExportParams()
        {
            sDestinationPath = string.Empty;
            sFileName = string.Empty;
        }
    }
    /// <summary>
    /// Keeps the output path, the open writer and the header dictionary as instance state, so one
    /// instance writes one export, possibly spread over several split files.
    /// </summary>
    public class CSVExport
    {
        #region "Member"

        /// <summary>
        /// Holds only the file name until createCSVFile or appendCSVFile replaces it with the full
        /// path actually opened.
        /// </summary>
        public string m_DestinationFilePath;
        private string m_DestinationFolderPath;
        private bool m_CSVFileCreated;
        private StreamWriter m_StreamWriter;
        private StringBuilder m_StrBuildr_header_data;
        private StringBuilder m_StrBuilder_data;
        private StreamWriter m_common_stream_writer;
        FileStream m_file_stream;
        
        /// <summary>
        /// Stored by AddCSVHeader so that a split can write the same header row into the new file.
        /// </summary>
        private Dictionary<string, string> m_list_of_header_data = new Dictionary<string, string>();

        //logging
        public   static ExceptionLogger m_objLogFile = new ExceptionLogger("CSVExport");
        string m_csvFilePath = string.Empty;
        /// <summary>
        /// Next suffix number for split files; it survives between splits, so numbering keeps
        /// rising rather than restarting at 1.
        /// </summary>
        int m_splitcsvtCount = 1;

        #endregion
        /// <summary>
        /// Joins folder and name with a backslash, e.g. "C:\out" and "a.csv" give "C:\out\a.csv";
        /// no separator check is made.
        /// </summary>
        public CSVExport(CSVExportParams p_Parmas)
        {
            m_DestinationFolderPath = p_Parmas.sDestinationPath;
            m_DestinationFilePath = p_Parmas.sFileName;
            m_csvFilePath = m_DestinationFolderPath + @"\" + m_DestinationFilePath;
        }

       
        /// <summary>
        /// Picks a free name, creates an empty file, then reopens it for append and leaves
        /// m_common_stream_writer open for AddCSVHeader and AddEntry.
        /// </summary>
        private void createCSVFile()
        {
            const string methodName = "createCSVFile";
            m_objLogFile.LogDebug(" In createCSVFile ");
            try
            {
                string extension = Path.GetExtension(m_csvFilePath);
                string filename = Path.GetFileNameWithoutExtension(m_csvFilePath);
                
                //Continous numbering if file with the given name is exist.
                if (File.Exists(m_csvFilePath))
                {
                    // Finds the first unused number: count++ has already moved one past the tested
                    // value, so --count steps back. If "a(1).csv" is free, the test uses 1, count
                    // becomes 2, and --count yields "a(1).csv".
                    int count = 1;

                    while (File.Exists(m_DestinationFolderPath + @"\" + filename + "("+ count++ + ")" + extension));
                    m_csvFilePath = m_DestinationFolderPath + @"\" + filename + "(" + --count + ")" + extension;
                }
                //If file does not exist with given name.
                m_DestinationFilePath = m_csvFilePath;
                
                 // File.Create leaves a handle open, so it is closed before the append stream is
                 // opened on the same path.
                 m_file_stream = File.Create(m_DestinationFilePath);
                m_CSVFileCreated = true;
                m_file_stream.Close();
                m_objLogFile.LogError("CSVExport", methodName, "CSV File Created sucessfully");
                m_file_stream = new FileStream(m_DestinationFilePath, FileMode.Append, FileAccess.Write);  
                m_common_stream_writer = new StreamWriter(m_file_stream);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("CSVExport", methodName, "Exception : " + ex);
            }
            m_objLogFile.LogDebug(" Out createCSVFile ");
        }

        /// <summary>
        /// Reopens m_csvFilePath for appending without creating a file or writing a header, for
        /// continuing an existing export.
        /// </summary>
        public void appendCSVFile()
        {
            const string methodName = "appendCSVFile";
            m_objLogFile.LogDebug(" In appendCSVFile ");
            try
            {
                string extension = Path.GetExtension(m_csvFilePath);
                string filename = Path.GetFileNameWithoutExtension(m_csvFilePath);
                m_DestinationFilePath = m_csvFilePath;

                
                m_file_stream = new FileStream(m_DestinationFilePath, FileMode.Append, FileAccess.Write);
                m_common_stream_writer = new StreamWriter(m_file_stream);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("CSVExport", methodName, "Exception : " + ex);
            }
            m_objLogFile.LogDebug(" Out appendCSVFile ");
        }
       
        /// <summary>
        /// Creating the file happens here, so this must be the first write call on a new export or
        /// after a split.
        /// </summary>
        public void AddCSVHeader(Dictionary<string, string> p_listCSVHeaderObject)
        {
            const string methodName = "AddCSVHeader";
           
            try
            {
               createCSVFile();
                // The reference is kept, not copied, so later changes by the caller to this
                // dictionary affect headers written on later splits.
                m_list_of_header_data = p_listCSVHeaderObject;
                if (File.Exists(m_DestinationFilePath))
                {
                    m_StrBuildr_header_data = new StringBuilder();
                    #region

                    // Writes only the values, in the dictionary's enumeration order, each followed
                    // by a comma, so the row ends with a trailing comma.
                    foreach (var data in p_listCSVHeaderObject.Values)
                    {
                        var temp = data;
                        temp = validate(temp);
                        m_StrBuildr_header_data.Append(temp + ",");
                    }

                    #endregion
                }

                m_common_stream_writer.WriteLine(m_StrBuildr_header_data);             
                m_objLogFile.LogDebug("CSV Header Data added sucessfully");
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("CSVExport", methodName, "Exception : " + ex);
            }
            finally
            {
                m_StrBuildr_header_data = null;
            }
        }

        /// <summary>
        /// Writes one row from the values in key-enumeration order and flushes after every call. It
        /// returns false if building or writing the row throws, for example on a null value, where
        /// Trim fails.
        /// </summary>
        public bool AddEntry(Dictionary<string, string> p_dict_of_mail)
        {
            const string methodName = "AddEntry";
            
                StringBuilder m_StrBuilder_data1 = new StringBuilder();
                bool m_isSuccess = false;
                string str = string.Empty;
                try
                {
                    if (File.Exists(m_DestinationFilePath))
                    {
                        foreach (var name in p_dict_of_mail.Keys)
                        {
                            p_dict_of_mail.TryGetValue(name, out str);
                            str = str.Trim();
                            str = validate(str);
                            m_StrBuilder_data1.Append(str + ",");
                            
                        }                       
                    }                  
                    // Writing a StringBuilder writes its text, so the row is not built into a
                    // separate string first.
                    m_common_stream_writer.WriteLine(m_StrBuilder_data1);              
                   
                    m_isSuccess = true;

                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError("CSVExport", methodName, "Exception : " + ex);
                }
                finally
                {               
                    m_StrBuilder_data1 = null;
                    // Flushing every row keeps the file length current on disk, which the size
                    // check in split_csv_ifMaxSize_exceed reads through FileInfo.
                    m_common_stream_writer.Flush();
                }
            

            return m_isSuccess;
        }

        /// <summary>
        /// Closes the writer and then the underlying stream; after this, nothing can be written
        /// until AddCSVHeader or appendCSVFile opens a stream again.
        /// </summary>
        public void saveCSVFile()
        {
                m_common_stream_writer.Close();
                m_file_stream.Close();
        }

        /// <summary>
        /// Turns one value into a CSV field. Example: a "b",c becomes "a ""b"",c", with the quotes
        /// doubled and the field wrapped because it contains a comma.
        /// </summary>
        private string validate(string p_temp)
        {
            string temp = p_temp.ToString();
            // Any run of whitespace, newlines included, becomes one space, so a field never breaks
            // a row across lines.
            temp = Regex.Replace(temp, @"\s+", " ");
            temp = Regex.Replace(temp, @"\n+", " ");
            if (temp.Contains("\"") && temp.Contains(","))
            {
                temp = temp.Replace("\"", "\"\"");
                temp = "\"" + temp + "\"";
            }
            else
            {
                // Without a comma, quotes are only doubled and the field is not wrapped: x"y
                // becomes x""y.
                if (temp.Contains("\""))
                {
                    temp = temp.Replace("\"", "\"\"");
                }
                if (temp.Contains(","))
                {
                    temp = "\"" + temp + "\"";
                }
            }
            // Decodes three percent escapes after quoting; %25 runs after %2F, so "%252F" ends as
            // "%2F", not "/".
            temp = temp.Replace("%2F", "/");
            temp = temp.Replace("%25", "%");
            temp = temp.Replace("%5C", @"\");

            return temp;
        }










        /// <summary>
        /// Method returns the updated csv file path if file is created and check file size exeeds the given file size,in file path it will have new created file path.
        /// </summary>
        /// <param name="size"></param>
        /// <returns></returns>
        public bool split_csv_ifMaxSize_exceed(long size)
        {
            // The limit is in megabytes; 0 means 10, and 5 means a threshold of 5 × 1024 × 1024 =
            // 5,242,880 bytes.
            long csvMaxsize = size;
            long filesize = 0;
            bool isCSVSizeExceed = false;
            try
            {
                // if user has not given the max size , then by default it will keep the csv file with max size 10 mb.
                if (csvMaxsize == 0)
                    csvMaxsize = 10;
                // If the file is missing, filesize stays 0 and no split happens for any positive
                // limit.
                if (!string.IsNullOrEmpty(m_csvFilePath) && File.Exists(m_csvFilePath))
                {
                    FileInfo m_finfo = new FileInfo(m_csvFilePath);
                    m_finfo.Refresh();

                    filesize = m_finfo.Length;
                }
                // if file size is greater than the set size, then create another csv file.
                if (filesize >= csvMaxsize * 1024 * 1024) // converting byte to mb
                {
                    #region
                    // The base name has any "(n)" suffix removed, so splitting "rep(1).csv"
                    // produces "rep(2).csv" rather than "rep(1)(1).csv".
                    FileInfo m_finfo = new FileInfo(m_csvFilePath);
                    string m_directoryPath = m_finfo.Directory.FullName;
                    string filenameWithoutExceptioat = getFileNameWithoutExtension(m_csvFilePath);
                    while (File.Exists(Path.Combine(m_directoryPath, filenameWithoutExceptioat + "(" + m_splitcsvtCount + ").csv"))) //continous nuimbering if file will exist
                    {
                        m_splitcsvtCount++;
                    }
                    m_csvFilePath = Path.Combine(m_directoryPath, filenameWithoutExceptioat + "(" + m_splitcsvtCount + ").csv"); //if fileName not exists
                    // Advanced past the chosen number so the next split starts its search one
                    // higher.
                    m_splitcsvtCount++;
                    // The old file must be closed before AddCSVHeader, because createCSVFile
                    // replaces m_file_stream and m_common_stream_writer.
                    saveCSVFile();
                    // Creates the new file at the updated m_csvFilePath, opens it and writes the
                    // stored header row.
                    AddCSVHeader(m_list_of_header_data);
                    
                    isCSVSizeExceed = true;
                    #endregion
                }
                else
                    isCSVSizeExceed = false;


            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("CSVExport", "csv_file_split_ifMaxSize_exceed", "Exception : " + ex);
            }



            return isCSVSizeExceed;
        }

        /// <summary>
        /// Returns the file name without folder, extension or a "(n)" suffix; "C:\out\rep(3).csv"
        /// gives "rep". A path without ".csv" makes Substring throw, which is logged, and the
        /// result is empty.
        /// </summary>
        private string getFileNameWithoutExtension(string m_csvFilePath)
        {
            string temp = string.Empty;
            string filenameWithoutExceptioat = string.Empty;
                   
            try
            {
                // get the file path always ends with .csv.
                if(m_csvFilePath != null && m_csvFilePath != "")
                {
                    // Uses the last ".csv" match, so the extension is found even if the folder
                    // names contain ".csv".
                    int i = m_csvFilePath.LastIndexOf(".csv");
                    string filename = m_csvFilePath.Substring(0, i);

                    string[] filenameArray = filename.Split('\\');

                    // In the file name will not have extension, like C:\microsoft\out\file(1) then if we use Path method it return the complete name.
                    // that means if a file name has ( ) brackets with digits then we need to remove all the things from the ( not only brackets.
                    if (filenameArray[filenameArray.Length - 1].Contains("(") && filenameArray[filenameArray.Length - 1].Contains(")"))
                    {
                        // Only the last path segment is used; everything from its first "(" onward
                        // is dropped, so "a(b)(2)" becomes "a".
                        for (int i1 = 0; i1 < filenameArray.Length; i1++)
                        {
                            if (i1 == filenameArray.Length - 1 && (filenameArray[i1].Contains("(") && filenameArray[i1].Contains(")")))
                            {
                                int openParanthisIndex = filenameArray[i1].IndexOf('(');
                                filenameWithoutExceptioat = filenameArray[i1].Substring(0, openParanthisIndex);
                            }
                        }
                    }
                    else
                        filenameWithoutExceptioat = Path.GetFileNameWithoutExtension(m_csvFilePath);              
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("CSVExport", "getFileNameWithoutExtension", "Exception : " + ex);
            }
            
            return filenameWithoutExceptioat;

        }


    }

}
