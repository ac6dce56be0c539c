namespace DataAccess.SEDBEntity
{
    /// <summary>
    /// An e-mail template (S_EmailContent): the body is ContentUp, ContentMiddle and ContentBottom.
    /// </summary>
    public class S_EmailContent
    {
        public int ID { get; set; }
        /// <summary>1 notice, 2 report, 3 alert.</summary>
        public int EmailType { get; set; }
        /// <summary>Alert tier; 0 for notice and report.</summary>
        public int Frequency { get; set; }
        public string Subject { get; set; }
        public string ContentUp { get; set; }
        public string ContentMiddle { get; set; }
        public string ContentBottom { get; set; }
    }
}
