/*
 * Pairs a table name and an item name with an integer current value behind plain read/write
 * properties; the only constructor is empty, so the strings stay null and the value stays 0 until
 * the setters are called.
 */
namespace BookExpressDelivery.Modules
{
    public class NextSheetNumInfo
    {
        private string _TableName;
        private string _ItemName;
        private int _CurrentValue;

        public NextSheetNumInfo()
        {
        }

        public string TableName
        {
            get { return _TableName; }
            set { _TableName = value; }
        }

        public string ItemName
        {
            get { return _ItemName; }
            set { _ItemName = value; }
        }

        public int CurrentValue
        {
            get { return _CurrentValue; }
            set { _CurrentValue = value; }
        }
    }
}
