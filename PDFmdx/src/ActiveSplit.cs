namespace PDFmdx
{
    /// <summary>
    /// One part of a document being split: the page it starts at and how many pages it has.
    /// </summary>
    internal class ActiveSplit
    {
        private int page;
        private int count;

        public int Page
        {
            get { return page; }
        }

        public int Count
        {
            get { return count; }
        }

        public ActiveSplit(int page, int count)
        {
            this.page = page;
            this.count = count;
        }
    }
}
