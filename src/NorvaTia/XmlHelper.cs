/*
 * Writes and reads text files on disk. The write reports its outcome as a message string rather
 * than throwing, and a static Busy flag is set while a write is in progress.
 */
using System;
using System.IO;
using System.Xml;
using UnityEngine;

namespace NorvaTia
{
    public class XmlHelper : MonoBehaviour
    {
        public static bool Busy { get; private set; }

        private static string CreateXmlLocal(string fileLocation, string fileName, string data)
        {
            Busy = true;

            try
            {
                if (!Directory.Exists(fileLocation)) Directory.CreateDirectory(fileLocation);

                StreamWriter writer;
                // fileLocation and fileName are joined with no separator added, so fileLocation
                // must end with one.
                FileInfo fileLoc = new FileInfo(fileLocation + fileName);

                // An existing file is deleted before writing; if the deletion fails, the method
                // returns an error message and the old file stays in place.
                if (fileLoc.Exists) try { fileLoc.Delete(); }
                    catch (IOException e)
                    {
                        Busy = false;
                        return "Erro ao tentar deletar o arquivo: " + e.Message;
                    }

                writer = fileLoc.CreateText();

                writer.Write(data);

                writer.Close();

                Busy = false;

                Debug.Log("Xml Created at " + fileLoc.Directory + "\\" + fileName);

                return "Xml Created at " + fileLoc.Directory + "\\" + fileName;
            }
            catch (Exception e)
            {
                // Any other failure returns only the exception message instead of the "Xml
                // Created" text; Busy is cleared on each exit path.
                Busy = false;
                Debug.Log("Error: " + e.Message);
                return e.Message;
            }
        }

        public static string CreateXML(string fileLocation, string fileName, string data)
        {
            return CreateXmlLocal(fileLocation, fileName, data);
        }

        private static string LoadXML(string fileLocation)
        {
            FileInfo fileLoc = new FileInfo(fileLocation);

            // A missing file throws IOException here, while the ref overload returns false and
            // leaves data unchanged.
            if (!fileLoc.Exists)
            {
                Busy = false;
                throw new IOException("Arquivo não encontrado");
            }

            StreamReader reader = File.OpenText(fileLocation);
            string file = reader.ReadToEnd();
            reader.Close();

            Debug.Log("Xml Loaded from " + fileLocation);

            return file;
        }

        private static bool LoadXML(string fileLocation, ref string data)
        {
            FileInfo fileLoc = new FileInfo(fileLocation);

            if (!fileLoc.Exists)
            {
                Busy = false;
                return false;
            }

            StreamReader reader = File.OpenText(fileLocation);
            string file = reader.ReadToEnd();
            reader.Close();

            data = file;

            Debug.Log("Xml Loaded from " + fileLocation);

            return true;
        }
    }
}
