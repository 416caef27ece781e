namespace BraviVel.Client.INet
{
    /// <summary>
    /// What the user fills in on the feedback form; ClientNet.FeedBack copies it into the Feedback it sends.
    /// </summary>
    public class Feedback_Client
    {
        public int Point { get; set; }

        public string UserAdvise { get; set; }

        public string Province { get; set; }

        public string City { get; set; }

        public string District { get; set; }

        public string Bureau { get; set; }

        public string UserName { get; set; }

        public string Tel { get; set; }

        public string Mail { get; set; }

        public string str1 { get; set; }
    }
}
