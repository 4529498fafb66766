namespace Quavito.Hematology.Utility
{
    using System;
    using System.Xml;
    using System.Xml.XPath;

    using Quavito.Hematology.Logger;

    /// <summary>
    /// The XML helper.
    /// </summary>
    public sealed class XmlHelper
    {
        /// <summary>
        /// Prevents a default instance of the <see cref="XmlHelper"/> class from being created.
        /// </summary>
        private XmlHelper()
        {
        }

        #region Methods

        /// <summary>
        /// Saves the xml document to the specified file.
        /// </summary>
        /// <param name="doc">
        /// The doc to be saved.
        /// </param>
        /// <param name="fileName">
        /// The specified file.
        /// </param>
        /// <returns>
        /// A value of <c>true</c> indicates success and a value of <c>false</c> indicates failure.
        /// </returns>
        public static bool TrySave(XmlDocument doc, string fileName)
        {
            // A null document or an empty file name is a caller error and throws; only a failure
            // inside Save is reported as false.
            if (doc == null)
            {
                throw new ArgumentNullException("doc");
            }

            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException("fileName");
            }

            // Only XmlException becomes false here; file-system exceptions from Save reach the
            // caller.
            try
            {
                doc.Save(fileName);
                return true;
            }
            catch (XmlException e)
            {
                ExceptionLogger.RecordInfo(e);
                return false;
            }
        }

        /// <summary>
        /// Loads the xml document from the specified file.
        /// </summary>
        /// <param name="doc">
        /// The doc to be loaded.
        /// </param>
        /// <param name="fileName">
        /// The specified file.
        /// </param>
        /// <returns>
        /// A value of <c>true</c> indicates success and a value of <c>false</c> indicates failure.
        /// </returns>
        public static bool TryLoad(XmlDocument doc, string fileName)
        {
            if (doc == null)
            {
                throw new ArgumentNullException("doc");
            }

            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException("fileName");
            }

            // Each catch must come before its base type or the file will not compile: PathTooLong,
            // DirectoryNotFound and FileNotFound before IOException, and ArgumentNullException
            // before ArgumentException.
            try
            {
                doc.Load(fileName);
                return true;
            }
            catch (XmlException e)
            {
                ExceptionLogger.RecordInfo(e);
                return false;
            }
            catch (ArgumentNullException e)
            {
                ExceptionLogger.RecordInfo(e);
                return false;
            }
            catch (System.IO.PathTooLongException e)
            {
                ExceptionLogger.RecordInfo(e);
                return false;
            }
            catch (System.IO.DirectoryNotFoundException e)
            {
                ExceptionLogger.RecordInfo(e);
                return false;
            }
            catch (System.IO.FileNotFoundException e)
            {
                ExceptionLogger.RecordInfo(e);
                return false;
            }
            catch (System.IO.IOException e)
            {
                ExceptionLogger.RecordInfo(e);
                return false;
            }
            catch (System.NotSupportedException e)
            {
                ExceptionLogger.RecordInfo(e);
                return false;
            }
            catch (System.UnauthorizedAccessException e)
            {
                ExceptionLogger.RecordInfo(e);
                return false;
            }
            catch (System.Security.SecurityException e)
            {
                ExceptionLogger.RecordInfo(e);
                return false;
            }
            catch (ArgumentException e)
            {
                ExceptionLogger.RecordInfo(e);
                return false;
            }
        }

        /// <summary>
        /// Returns a collection of all the <see cref="T:System.Xml.XmlNode"/> objects that match the specified XPath expression.
        /// </summary>
        /// <param name="node">
        /// The xml node to be operated.
        /// </param>
        /// <param name="xpath">
        /// The specified XPath expression.
        /// </param>
        /// <returns>
        /// An XmlNodeList containing a collection of nodes matching the XPath query.
        /// </returns>
        public static XmlNodeList TrySelectNodes(XmlNode node, string xpath)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            // Only null is rejected up front; an empty expression is passed to SelectNodes.
            if (xpath == null)
            {
                throw new ArgumentNullException("xpath");
            }

            // Null means the expression could not be evaluated. A valid query that matches nothing
            // returns an empty list, so callers have to tell the two apart.
            try
            {
                return node.SelectNodes(xpath);
            }
            catch (XPathException e)
            {
                ExceptionLogger.RecordInfo(e);
                return null;
            }
        }
        #endregion Methods
    }
}
