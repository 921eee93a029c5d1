/*
 * Holds one board category as a plain data object: an identifier, a name, a description and an
 * online count, each kept in a private field behind a get/set property with no checks. The
 * constructors differ only in how many of these values they fill.
 */
namespace BBS.Models
{
    /// <summary>
    /// Category的实体类
    /// </summary>
    public class Category
    {
        /// <summary>
        /// Creates an instance with every string null and OnlineNum zero; values are set afterwards
        /// through the properties.
        /// </summary>
        public Category()
        {
        }

        /// <summary>
        /// OnlineNum is not assigned here, so it keeps the int default of zero.
        /// </summary>
        public Category(string categoryId, string name, string description)
        {
            CategoryId = categoryId;
            Name = name;
            Description = description;
        }

        /// <summary>
        /// OnlineNum is an int, so a default instance starts at zero online.
        /// </summary>
        public Category(string categoryId, string name, string description, int onlinenum)
        {
            // Assigns through the properties, which store straight into the backing fields below.
            CategoryId = categoryId;
            Name = name;
            Description = description;
            OnlineNum = onlinenum;
        }

        #region Model

        private string _categoryid;
        private string _name;
        private string _description;
        private int _onlinenum;

        /// <summary>
        ///  Category的编号
        /// </summary>
        public string CategoryId
        {
            set { _categoryid = value; }
            get { return _categoryid; }
        }

        /// <summary>
        /// Category的名字
        /// </summary>
        public string Name
        {
            set { _name = value; }
            get { return _name; }
        }

        /// <summary>
        /// category的描述
        /// </summary>
        public string Description
        {
            set { _description = value; }
            get { return _description; }
        }

        /// <summary>
        /// 在线人数
        /// </summary>
        public int OnlineNum
        {
            set { _onlinenum = value; }
            get { return _onlinenum; }
        }
        #endregion Model
    }
}
