/*
 * Holds one order's header values, with dates as strings, money amounts as floats, a status string
 * and a customer code, together with an untyped list of detail items, each behind a plain
 * read/write property of a serializable class. The twelve-argument constructor fills every field;
 * the eight-argument one leaves ship fees at 0, finish date and customer code null, and sets the
 * ship date to an empty string.
 */
using System;
using System.Collections;

namespace BookExpressDelivery.Modules
{
    [Serializable]
    public class PurchaseOrderInfo
    {
        /// <summary>
        /// The list is an untyped ArrayList, so any object can be added and readers must cast each
        /// element back to its type.
        /// </summary>
        private ArrayList _PODetail;
        private string _POCode;
        private string _OrderedDate;
        private string _ShipDate;
        private string _FinishDate;
        private string _ShipTo;
        private float _ShipFees;
        private float _OriginalSum;
        /// <summary>
        /// Ratio and income are stored as given; nothing here derives the income from the sum, fees
        /// or ratio.
        /// </summary>
        private float _DiscountRatio;
        private float _ActuralIncome;
        private string _POStatus;
        private string _CustomerCode;

        public PurchaseOrderInfo()
        {
        }

        public PurchaseOrderInfo(string pocode, string orderDate, string shipDate, string finishDate, string shipTo, float shipFees, float originalSum, float discountRatio, float acturalIncome, string poStatus, string customercode, ArrayList al)
        {
            _POCode = pocode;
            _OrderedDate = orderDate;
            _ShipDate = shipDate;
            _FinishDate = finishDate;
            _ShipTo = shipTo;
            _ShipFees = shipFees;
            _OriginalSum = originalSum;
            _DiscountRatio = discountRatio;
            _ActuralIncome = acturalIncome;
            // Assigning through the property has the same effect as assigning the field, since the
            // setter only stores the value.
            POStatus = poStatus;
            _CustomerCode = customercode;

            if (_PODetail == null) _PODetail = new ArrayList();
            // The field keeps the caller's list reference, not a copy, so later changes through
            // either are seen by both, and a null argument leaves the field null.
            _PODetail = al;
        }

        public PurchaseOrderInfo(string pocode, string orderDate, string shipTo, float originalSum, float discountRatio, float acturalIncome, string poStatus, ArrayList al)
        {
            _POCode = pocode;
            _OrderedDate = orderDate;
            // The ship date becomes an empty string rather than null, while the finish date stays
            // null.
            _ShipDate = "";
            _ShipTo = shipTo;
            _OriginalSum = originalSum;
            _DiscountRatio = discountRatio;
            _ActuralIncome = acturalIncome;
            _POStatus = poStatus;

            if (_PODetail == null) _PODetail = new ArrayList();
            _PODetail = al;
        }

        public ArrayList PODetail
        {
            get { return _PODetail; }
            set { _PODetail = value; }
        }

        public string POCode
        {
            get { return _POCode; }
            set { _POCode = value; }
        }

        public string OrderedDate
        {
            get { return _OrderedDate; }
            set { _OrderedDate = value; }
        }

        public string ShipDate
        {
            get { return _ShipDate; }
            set { _ShipDate = value; }
        }

        public string FinishDate
        {
            get { return _FinishDate; }
            set { _FinishDate = value; }
        }

        public string ShipTo
        {
            get { return _ShipTo; }
            set { _ShipTo = value; }
        }

        public float ShipFees
        {
            get { return _ShipFees; }
            set { _ShipFees = value; }
        }

        public float OriginalSum
        {
            get { return _OriginalSum; }
            set { _OriginalSum = value; }
        }

        public float DiscountRatio
        {
            get { return _DiscountRatio; }
            set { _DiscountRatio = value; }
        }

        public float ActuralIncome
        {
            get { return _ActuralIncome; }
            set { _ActuralIncome = value; }
        }

        public string POStatus
        {
            get { return _POStatus; }
            set { _POStatus = value; }
        }

        public string CustomerCode
        {
            get { return _CustomerCode; }
            set { _CustomerCode = value; }
        }
    }
}
