/*
 * Holds the descriptive and stock values of one book, text fields plus a float price and an int
 * quantity, in private fields behind plain read/write properties. Callers either use the empty
 * constructor and set properties one by one, or pass all eight values to the full constructor.
 */
namespace BookExpressDelivery.Modules
{
	public class BookInfo
	{
        private string _BookCode;
        private string _Title;
        private string _Author;
        /// <summary>
        /// The publish date is kept as a string, so no date parsing or format check happens here.
        /// </summary>
        private string _PublishDate;
        private string _PublishHouse;
        /// <summary>
        /// Price is a single-precision float, so a value such as 0.1 is held only approximately,
        /// and sums over many books can differ in the last digits.
        /// </summary>
        private float _Price;
        private int _Quantity;
        private string _Notes;

        public BookInfo()
        {
        }

        public BookInfo(string bookCode, string title, string author, string publishDate, string publishHouse, float price, int quantity, string notes)
        {
            _BookCode = bookCode;
            _Title = title;
            _Author = author;
            _PublishDate = publishDate;
            _PublishHouse = publishHouse;
            _Quantity = quantity;
            _Price = price;
            _Notes = notes;
        }

        public string BookCode
        {
            get { return _BookCode; }
            set { _BookCode = value; }
        }

        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        public string Author
        {
            get { return _Author; }
            set { _Author = value; }
        }

        public string PublishDate
        {
            get { return _PublishDate; }
            set { _PublishDate = value; }
        }

        public string PublishHouse
        {
            get { return _PublishHouse; }
            set { _PublishHouse = value; }
        }

        public float Price
        {
            get { return _Price; }
            set { _Price = value; }
        }

        public int Quantity
        {
            get { return _Quantity; }
            set { _Quantity = value; }
        }

        public string Notes
        {
            get { return _Notes; }
            set { _Notes = value; }
        }
    }
}
