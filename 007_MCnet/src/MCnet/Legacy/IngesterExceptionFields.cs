/*
 * Stores a list of field names as Unicode XML in the parent of a working folder set up by the
 * static constructor. Factory loads that file when it exists; otherwise it builds two default
 * names, writes them out and returns them. Loading throws on any node or attribute the class does
 * not define.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml.Serialization;

using prirenix.Common.Utilities;
using prirenix.Common.Logging;

namespace MCnet.Legacy {
    [Serializable()]
    public class IngesterExceptionFields {
        #region Private Fields
        /// <summary>
        /// Set once by the static constructor, so SaveFile always resolves against the same place:
        /// the parent of this folder's Info directory, not the folder itself.
        /// </summary>
        private static WorkingDirectory _workingDirectory;
        #endregion
        #region Public Fields
        public List<string> UserExceptionFields { get; set; }
        #endregion
        #region Public Methods
        public static FileInfo SaveFile {
            get { return new FileInfo(Path.Combine(_workingDirectory.Info.Parent.FullName, "IngesterExceptionFields.xml")); }
        }
        #endregion
        #region Constructors
        static IngesterExceptionFields() {
            _workingDirectory = new WorkingDirectory { TopLevelWorkingFolderName = "prirenix" };
        }
        /// <summary>
        /// Private, so code outside the class gets instances through Factory.
        /// </summary>
        private IngesterExceptionFields() { }
        #endregion
        #region Factory
        public static IngesterExceptionFields Factory() {
            if(File.Exists(SaveFile.FullName)) {
                return LoadSettingsFromFile();
            }

            IngesterExceptionFields efields = new IngesterExceptionFields {
                UserExceptionFields = new List<string>() {
                    "Last Played (Editable)",
                    "NeverCopyThisField"
                }
            };
            // Writing the defaults at once means the next Factory call loads the file instead of
            // building them again.
            SaveSettingsToFile(efields);

            return efields;
        }
        #endregion
        #region Serialization
        public static void SaveSettingsToFile(IngesterExceptionFields exceptionFields) {
            SaveSettingsToFile(exceptionFields, SaveFile);
        }
        private static void SaveSettingsToFile(IngesterExceptionFields exceptionFields, FileInfo file) {
            XmlSerializer serializer = new XmlSerializer(typeof(IngesterExceptionFields));

            // Passing false overwrites any existing file rather than appending to it;
            // LoadSettingsFromFile reads with the same Unicode encoding.
            using(StreamWriter writer = new StreamWriter(file.FullName, false, Encoding.Unicode)) {
                serializer.Serialize(writer, exceptionFields);
            }
        }

        private static IngesterExceptionFields LoadSettingsFromFile() {
            return LoadSettingsFromFile(SaveFile);
        }
        private static IngesterExceptionFields LoadSettingsFromFile(FileInfo file) {
            XmlSerializer serializer = new XmlSerializer(typeof(IngesterExceptionFields));
            // Both handlers throw, so a file with an extra element or attribute fails to load
            // instead of having it silently dropped.
            serializer.UnknownNode += new XmlNodeEventHandler(efSerializer_UnknownNode);
            serializer.UnknownAttribute += new XmlAttributeEventHandler(efSerializer_UnknownAttribute);

            IngesterExceptionFields exceptionFields;
            using(StreamReader reader = new StreamReader(file.FullName, Encoding.Unicode)) {
                exceptionFields = (IngesterExceptionFields)serializer.Deserialize(reader);
            }

            return exceptionFields;
        }

        private static void efSerializer_UnknownNode(object sender, XmlNodeEventArgs e) {
            throw new InvalidOperationException("Unknown Node Encountered: " + e.Name + " = " + e.Text);
        }
        private static void efSerializer_UnknownAttribute(object sender, XmlAttributeEventArgs e) {
            System.Xml.XmlAttribute attribute = e.Attr;
            throw new InvalidOperationException("Unknown Attribute Encountered: " + attribute.Name + " = " + attribute.Value);
        }
        #endregion
    }
}
