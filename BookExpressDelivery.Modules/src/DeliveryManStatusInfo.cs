/*
 * Holds one snapshot of a delivery worker's status as five independently settable values; every
 * property passes straight through to its backing field, with no validation or derived values.
 */
namespace BookExpressDelivery.Modules
{
    public class DeliveryManStatusInfo
    {     
        private string _ManCode;                //[业务员编码]     
        /// <summary>
        /// The empty constructor leaves both strings null and both distances at 0 until each
        /// property is assigned.
        /// </summary>
        public DeliveryManStatusInfo()
        {

        }
        public string ManCode
        {
            get { return _ManCode; }
            set { _ManCode = value; }
        }

        private string _ManStatus;              //[业务员状态]     
        public string ManStatus
        {
            get { return _ManStatus; }
            set { _ManStatus = value; }
        }

        private float _BackDistance;             //[回站距离] 
        public float BackDistance
        {
            get { return _BackDistance; }
            set { _BackDistance = value; }
        }

        private float _GoDistance;               //[去站距离]  
        public float GoDistance
        {
            get { return _GoDistance; }
            set { _GoDistance = value; }
        }

        /// <summary>
        /// This is held as a string rather than a bool, so any text is accepted unchanged.
        /// </summary>
        private string _HasTasks;                //[有无任务]  
        public string HasTasks
        {
            get { return _HasTasks; }
            set { _HasTasks = value; }
        }

        
    }
}
