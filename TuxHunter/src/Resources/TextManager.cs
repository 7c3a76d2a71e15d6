/*
 * Lazily loaded store of Snappy quotes, read with XmlSerializer from Text.xml in the resource text
 * folder the first time Instance is read. Only the public read-write SnappyQuotes property takes
 * part in serialization, and it feeds the internal list that GetRandomSnappyQuote draws from.
 */
using System;
using System.Collections;
using Tortadex.Resources;
using System.Xml.Serialization;
using System.IO;
using System.Xml;

namespace TuxHunter.Resources
{
    public class TextManager
    {

        private static TextManager mgInstance;
        static string mgResourceFileName = "Text.xml";
        public static TextManager Instance
        {
            get
            {
                // A missing file leaves the instance null, so callers get null and the next read
                // tries loading again.
                if (mgInstance == null)
                {
                    mgInstance = LoadTextManager();
                }
                return mgInstance;
            }
        }

        #region actual class implementation

        //Text
        private ArrayList mSnappyQuotes = new ArrayList();
        private Random mRandomGenerator = new Random();

        public TextManager()
        {
        }

        private static TextManager LoadTextManager()
        {
            TextManager tx = new TextManager();
            XmlSerializer xs = new XmlSerializer(tx.GetType());
            string fileName = ResourceManager.Instance.TextPath + mgResourceFileName;
            if (!File.Exists(fileName))
            {
                return null;
            }
            FileStream fs = new FileStream(fileName, FileMode.Open);
            if (fs == null)
            {
                return null;
            }
            XmlTextReader xr = new XmlTextReader(fs);
            // With a null resolver, the reader fetches no external resources that the document
            // refers to.
            xr.XmlResolver = null;
            tx = xs.Deserialize(xr) as TextManager;
            fs.Close();
            return tx;
        }

        private void SaveTextManager()
        {
            XmlSerializer xs = new XmlSerializer(this.GetType());
            // FileMode.Create overwrites any existing file at the path used for loading.
            FileStream fs = new FileStream(ResourceManager.Instance.TextPath + mgResourceFileName, FileMode.Create);
            xs.Serialize(fs, this);
            fs.Close();
        }

        

        #endregion
        #region definitions
        public string[] SnappyQuotes
        {
            // Returns a new array on each call, so changing the array leaves the list untouched.
            get { return mSnappyQuotes.ToArray(typeof(string)) as string[]; }
            set 
            {
                // Deserialization fills the quotes through this setter; a null value throws in
                // AddRange after the list has been cleared.
                mSnappyQuotes.Clear();
                mSnappyQuotes.AddRange(value);
            }
        }
        #endregion

        #region methodsandlogic

        public string GetRandomSnappyQuote()
        {
            // Next(Count) gives 0..Count-1, for example 0, 1 or 2 for three quotes; with no
            // quotes, index 0 throws.
            return mSnappyQuotes[mRandomGenerator.Next(mSnappyQuotes.Count)] as string;
        }
        #endregion
    }
}
