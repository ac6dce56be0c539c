namespace DataAccess.SEDBEntity
{
    /// <summary>
    /// An e-mail template (S_EmailContent): the body is ContentUp, ContentMiddle and ContentBottom.
    /// </summary>
    public class S_EmailContent
    {
        public string Subject { get; set; }
        public string ContentUp { get; set; }
        public string ContentMiddle { get; set; }
        public string ContentBottom { get; set; }
    }
}
