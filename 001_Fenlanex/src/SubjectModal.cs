using System;

namespace Fenlanex
{
    /// <summary>
    /// A selectable subject entry in a list.
    /// </summary>
    public class SubjectModal
    {
        /// <summary>
        /// Gets or set the subject key value
        /// </summary>
        public String Subject { set; get; }

        /// <summary>
        ///  The IsSelected used to show the check box right image in UI.
        /// </summary>
        public Boolean IsSelected { set; get; }
    }
}
