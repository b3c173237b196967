using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Translator
{
    public static class cIO
    {
        /// <summary>
        /// On failure the error is logged when LogError is set, and thrown again when ThrowOnError
        /// is set.
        /// </summary>
        public static void CreateFolderIfNotExists(string Folder, bool ThrowOnError, bool LogError)
        {
            try
            {
                if (!Directory.Exists(Folder))
                    Directory.CreateDirectory(Folder);
            }
            catch (Exception ex)
            {
                if (LogError) csOtherStuff.WriteError_Clue_Documents(ex);
                if (ThrowOnError) throw;
            }
        }
        /// <summary>
        /// Copies the files of From into To. A file already in To is replaced when Overwrite is
        /// set, or, with OnlyIfNewer, when the source was written later. A failed copy is logged
        /// and the others go on.
        /// </summary>
        public static void CopyFolderContentFromTo(string From, string To, bool Overwrite, SearchOption Option, bool OnlyIfNewer)
        {
            if (!Directory.Exists(From)) return;
            foreach (string f in Directory.GetFiles(From, "*", Option))
            {
                try
                {
                    string t = Path.Combine(To, f.Substring(From.Length).TrimStart('\\', '/'));
                    if (File.Exists(t) && !Overwrite && !(OnlyIfNewer && File.GetLastWriteTimeUtc(f) > File.GetLastWriteTimeUtc(t)))
                        continue;
                    CreateFolderIfNotExists(Path.GetDirectoryName(t), true, false);
                    File.Copy(f, t, true);
                }
                catch (Exception ex)
                {
                    csOtherStuff.WriteError_Clue_Documents(ex);
                }
            }
        }
        public static void FileCopy(string From, string To, bool Overwrite)
        {
            File.Copy(From, To, Overwrite);
        }
        public static void DeleteFile(string File_)
        {
            try
            {
                if (File.Exists(File_)) File.Delete(File_);
            }
            catch { }
        }
        public static void DeleteFolder(string Folder)
        {
            try
            {
                if (Directory.Exists(Folder)) Directory.Delete(Folder, true);
            }
            catch { }
        }
        /// <summary>
        /// Writes the object with BinaryFormatter; false when it could not be written.
        /// </summary>
        public static bool FileStream_Serialize_And_Close(string File_, object o)
        {
            try
            {
                CreateFolderIfNotExists(Path.GetDirectoryName(File_), true, false);
                using (FileStream fs = new FileStream(File_, FileMode.Create))
                {
                    new BinaryFormatter().Serialize(fs, o);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Reads an object written by FileStream_Serialize_And_Close; throws when the file is
        /// missing or unreadable.
        /// </summary>
        public static object FileStream_DeSerialize_And_Close(string File_)
        {
            using (FileStream fs = new FileStream(File_, FileMode.Open, FileAccess.Read))
            {
                return new BinaryFormatter().Deserialize(fs);
            }
        }
        /// <summary>
        /// The first line of the file; empty when the file is missing, empty or unreadable.
        /// </summary>
        public static string StreamReader_ReadLine_And_Close(string File_)
        {
            bool ok = false;
            return StreamReader_ReadLine_And_Close(File_, ref ok);
        }
        /// <summary>
        /// As above; Read tells whether a line was read.
        /// </summary>
        public static string StreamReader_ReadLine_And_Close(string File_, ref bool Read)
        {
            string s = null;
            try
            {
                if (File.Exists(File_))
                    using (StreamReader sr = new StreamReader(File_))
                    {
                        s = sr.ReadLine();
                    }
            }
            catch { }
            Read = s != null;
            return s ?? string.Empty;
        }
        /// <summary>
        /// Writes (or appends) the text; with CreateFolder the file's folder is made first.
        /// </summary>
        public static void StreamWriter_Write_And_Close(string File_, bool Append, string Text, bool CreateFolder)
        {
            if (CreateFolder) CreateFolderIfNotExists(Path.GetDirectoryName(File_), true, false);
            using (StreamWriter sw = new StreamWriter(File_, Append))
            {
                sw.Write(Text);
            }
        }
    }
}
