/*
 * Holds a package's file name and version as two plain strings.
 */
namespace JalvaTec.tormeTro.LiveUpdate.Client.Business
{
    public class Package
    {
        private string _fileName;
        private string _packageVersion;

        public string FileName
        {
            get
            {
                return _fileName;
            }

            set
            {
                _fileName = value;
            }
        }

        public string PackageVersion
        {
            get
            {
                return _packageVersion;
            }

            set
            {
                _packageVersion = value;
            }
        }

        /// <summary>
        /// Both fields start as empty strings, so a new Package reads as having no file and no
        /// version.
        /// </summary>
        public Package()
        {
            _fileName     = string.Empty;
            _packageVersion  = string.Empty;
        }
    }
}
