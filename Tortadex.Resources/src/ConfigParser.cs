/*
 * Loads a text file of name: value lines into a string lookup, all within the constructor.
 * ParseConfigFile takes entries from nextEntry, which splits each line from nextLine at its first
 * colon. Blank lines and lines starting with '#' are skipped, and a later line with the same name
 * replaces an earlier one.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Specialized;


namespace Tortadex.Resources {
	#region ConfigParser Class

	public class ConfigParser {

		private IDictionary mVariables;


		public ConfigParser(string fileName) {
			mVariables = new ListDictionary();
			ParseConfigFile(fileName);
		}


		/// <summary>
		/// Returns null for a name that was never set.
		/// </summary>
		public string this[string key] {
			get { return (string) mVariables[key]; }
			set { mVariables[key] = value; }
		}


		private void ParseConfigFile(string filename) {
			using (StreamReader reader = new StreamReader(filename)) {
				ConfigEntry entry = nextEntry(reader);
				while (entry != null) {
					this[entry.Name] = entry.Value;
					entry = nextEntry(reader);
				}
			}
		}


		private ConfigEntry nextEntry(StreamReader reader) {
			string line = nextLine(reader);
			if (line == null) {
				return null;
			}
			// Only the first colon splits the line, so "url: a:b" gives name "url" and value
			// "a:b"; a line with no colon makes Substring throw.
			string name = line.Substring(0, line.IndexOf(':')).Trim();
			line = line.Substring(line.IndexOf(':') + 1);
			line = line.Trim();
			return new ConfigEntry(name, line);
		}


		private string nextLine(StreamReader reader) {
			string line;
			do {
				line = reader.ReadLine();
				if (line == null) {
					return null;
				}
				line = line.Trim();
			} while (line.Length == 0 || line[0] == '#');
			return line;
		}


		// Inner classes

		private class ConfigEntry {
			private string sName;
			private string sValue;


			public ConfigEntry(string name, string val) {
				this.sName = name;
				this.sValue = val;
			}


			public string Name {
				get { return sName; }
			}


			public string Value {
				get { return sValue; }
			}
		}

	}

	#endregion
}
