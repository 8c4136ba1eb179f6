using System;

namespace DataAccess.Model
{
    /// <summary>
    /// One participant entry in the XML list stored in CymeVo.Users; property names form the
    /// element names, so renaming them breaks reading existing rows.
    /// </summary>
    public class CymeVoUsers
    {
        public int ID { get; set; }
        public string UserName { get; set; }
        public string SchoolName { get; set; }
        public string Region { get; set; }
        public bool IsSubmit { get; set; }
        /// <summary>
        /// With no submission recorded this is DateTime.MinValue.
        /// </summary>
        public DateTime SubmitTime { get; set; }
    }
}
