/*
 * Wraps a numeric code with its name and path, and relies on ExactorEucLogic to format the code
 * and to report whether it is a leaf or a root.
 */
using System;

namespace quateMex
{
    public class ExactorEuc
    {
        private int _Code;
        private string _Name;
        private string _Path;
        private ExactorEucLogic _Logic = new ExactorEucLogic();

        public ExactorEuc(int code, string name, string path)
        {
            _Code = code;
            _Name = name;
            _Path = path;
        }

        /// <summary>
        /// Value returns the raw integer; Code returns GetEUC's formatted string for it.
        /// </summary>
        public string Code { get { return _Logic.GetEUC(_Code); } }

        /// <summary>
        /// Gives the text "&lt;Code&gt; : &lt;Name&gt;".
        /// </summary>
        public string CodeName { get { return Code  + " : " + _Name; } }

        public string Name { get { return _Name; } }

        public string Path { get { return _Path; } }

        public int Value { get { return _Code; } }

        public Boolean IsLeaf()
        {
            return _Logic.IsLeaf(_Code);
        }

        public Boolean IsRoot()
        {
            return _Logic.IsRoot(_Code);
        }
    }
}
