/*
 * Converts task rows to and from Events objects by calling stored procedures in an Oracle
 * EventsProfile package, with one procedure call per method. getEventById and the list form of
 * getEventByUser read a thirteen-column cursor into the thirteen-argument constructor. The DataSet
 * form of getEventByUser reuses the list form and copies each object into a single "events" table.
 * saveNewEvent sends this instance's own properties, while saveEventByObject and SaveEvent send
 * the properties of the event passed in; these three run ExecuteNonQuery and then read the integer
 * result output by its parameter index, so the order of the Add calls and that index must change
 * together. Each method builds, opens and closes its own connection from DBHelper.conn.
 */
using System;
using System.Data.OracleClient;
using System.Collections;
using System.Data;

namespace PAObject
{
    /// <summary>
    /// Each member has one case in getEventByUser's switch that names the procedure to call; an
    /// integer cast to EventType that matches no member falls to the default case there.
    /// </summary>
    public enum EventType
    {
        EventsToBeDoneToday,
        EventsToBeDoneOtherDay,
        EventsFinishedToday,
        EventsUnFinished,
        EventsExpired,
        EventsDeleted,
        EventHasFinished
    }
    /// <summary>
    /// Holds every column as a string: database nulls come back as empty strings and dates as
    /// DateTime.ToString() text in the current culture.
    /// </summary>
    public class Events
    {
        /// <summary>
        /// Backing fields for the properties below; each one is text, including the three flags and
        /// the five times.
        /// </summary>
        private string _eventId;
        private string _eventName;
        private string _eventContent;
        private string _eventDesc;
        private string _eventExer;
        /// <summary>
        /// The five time fields hold whatever text the readers produced or a caller set;
        /// saveNewEvent parses three of them back into DateTime, while SaveEvent sends all five as
        /// text.
        /// </summary>
        private string _planBeginTime;
        private string _planFinishTime;
        private string _finalFinishTime;
        private string _actBeginTime;
        private string _actFinishTime;
        /// <summary>
        /// The writers bind IsFinished, IsExpired and IsDeleted as VarChar parameters declared with
        /// size 1.
        /// </summary>
        private string _isFinished;
        private string _isExpired;
        private string _isDeleted;
		
		/// <summary>
		/// The DataSet built from a list reads these properties by name, one column each.
		/// </summary>
		public string EventId{get{return _eventId;}set{_eventId=value;}}
		public string EventName{get{return _eventName;}set{_eventName=value;}}
		public string EventContent{get{return _eventContent;}set{_eventContent=value;}}
		public string EventDesc{get{return _eventDesc;}set{_eventDesc=value;}}
		public string EventExer{get{return _eventExer;}set{_eventExer=value;}}
		public string PlanBeginTime{get{return _planBeginTime;}set{_planBeginTime=value;}}
		public string PlanFinishTime{get{return _planFinishTime;}set{_planFinishTime=value;}}
		public string FinalFinishTime{get{return _finalFinishTime;}set{_finalFinishTime=value;}}
		public string ActFinishTime{get{return _actFinishTime;}set{_actFinishTime=value;}}
		public string ActBeginTime{get{return _actBeginTime;}set{_actBeginTime=value;}}
		public string IsFinished{get{return _isFinished;}set{_isFinished=value;}}
		public string IsExpired{get{return _isExpired;}set{_isExpired=value;}}
		public string IsDeleted{get{return _isDeleted;}set{_isDeleted=value;}}
		
        /// <summary>
        /// Leaves every field null; such an object can still call getEventById and the
        /// getEventByUser methods, which return new objects and do not fill this one.
        /// </summary>
        public Events()
        {
        }
        /// <summary>
        /// Argument order matches the cursor column order 0 to 12 used by both readers below.
        /// </summary>
        public Events(string eventId, string name, string content, string desc, string executer,
                      string beginTime, string finishTime, string deadLine,string actBeginTime,string actFinishTime, string isFinished,string isExpired, string isDeleted)
        {
			// These are plain property setters, so values are stored exactly as given, with no
			// checks or conversions.
			EventId =  eventId;
			EventName =  name;
			EventContent =  content;
			EventDesc =  desc;
			EventExer =  executer;
			PlanBeginTime =  beginTime;
			PlanFinishTime =  finishTime;
			// The deadLine argument becomes FinalFinishTime, which the readers fill from cursor
			// column 7.
			FinalFinishTime  =  deadLine;
			ActBeginTime =  actBeginTime;
			ActFinishTime =  actFinishTime;
			IsFinished =  isFinished;
			IsExpired =  isExpired;
			IsDeleted =  isDeleted;
        }
        /// <summary>
        /// Used for a task not yet saved, so EventId and the actual begin and finish times stay
        /// null.
        /// </summary>
        public Events(string name, string content, string desc, string executer,
                      string beginTime, string finishTime, string deadLine, string isFinished, string isExpired, string isDeleted)
        {
			// These ten values are exactly the ones saveNewEvent reads from the instance, so an
			// object built this way can be saved without setting anything else.
			EventName =  name;
			EventContent =  content;
			EventDesc =  desc;
			EventExer =  executer;
			PlanBeginTime =  beginTime;
			PlanFinishTime =  finishTime;
			FinalFinishTime  =  deadLine;
			IsFinished =  isFinished;
			IsExpired =  isExpired;
			IsDeleted =  isDeleted;
        }
        //根据eventId获取一个Event的对象
        public Events getEventById(string eventId)
        {
             // Declared before try so that finally can close whatever was created before a
             // failure; each stays null if its creation is never reached.
             OracleConnection oraConn = null;
             OracleCommand oraCmd = null;
             OracleDataReader dr = null;
            
                try
                {
                    // A new connection is built on each call from the shared connection string in
                    // DBHelper.conn.
                    oraConn = new OracleConnection(DBHelper.conn);
                    // The three parameters are added in the order the procedure declares them; the
                    // result output is never read here.
                    oraCmd = new OracleCommand("PA.EventsProfile.GetEventById", oraConn);
                    //定义参数对象
                    OracleParameter par_eventId = new OracleParameter("var_eventId", OracleType.VarChar, 20);
                    par_eventId.Direction = ParameterDirection.Input;
                    par_eventId.Value = eventId;
                    // The cursor output becomes the rows of the data reader that ExecuteReader
                    // returns below.
                    OracleParameter par_events = new OracleParameter("var_events", OracleType.Cursor);
                    par_events.Direction = ParameterDirection.Output;
                    OracleParameter par_result = new OracleParameter("result", OracleType.Int32);
                    par_result.Direction = ParameterDirection.Output;
                    oraCmd.Parameters.Add(par_eventId);
                    oraCmd.Parameters.Add(par_events);
                    oraCmd.Parameters.Add(par_result);

                    // CommandType must be StoredProcedure so that the command text is taken as a
                    // procedure name; it only has to be set before ExecuteReader runs.
                    oraCmd.CommandType = CommandType.StoredProcedure;

                    // A connection that has just been constructed starts Closed, so in practice
                    // this opens it on every call.
                    if (oraConn.State == ConnectionState.Closed)
                    {
                        oraConn.Open();
                    }
                    dr = oraCmd.ExecuteReader();
                    // Only the first row is read; if the cursor is empty the method returns null
                    // instead of an empty object.
                    if (dr.Read())
                    {
                         // Columns 5 to 9 are dates turned into text, the rest are read as
                         // strings; any null becomes "" so callers never see DBNull.
                         return new Events(dr.IsDBNull(0)?"":dr.GetString(0),
                                        dr.IsDBNull(1)?"":dr.GetString(1),
                                        dr.IsDBNull(2)?"":dr.GetString(2),
                                        dr.IsDBNull(3)?"":dr.GetString(3),
                                        dr.IsDBNull(4)?"":dr.GetString(4),
                                        dr.IsDBNull(5)?"":dr.GetDateTime(5).ToString(),
                                        dr.IsDBNull(6)?"":dr.GetDateTime(6).ToString(),
                                        dr.IsDBNull(7)?"":dr.GetDateTime(7).ToString(),
                                        dr.IsDBNull(8)?"":dr.GetDateTime(8).ToString(),
                                        dr.IsDBNull(9)?"":dr.GetDateTime(9).ToString(),
                                        dr.IsDBNull(10)?"":dr.GetString(10),
                                        dr.IsDBNull(11)?"":dr.GetString(11),
                                        dr.IsDBNull(12)?"":dr.GetString(12));
                    }
                    else
                    {
                        // Returning null lets callers tell a missing id apart from an event whose
                        // fields are all empty strings.
                        return null;
                    }
                }
                catch (Exception)
                {
                    // Rethrows the exception with its original stack trace; the finally block
                    // still runs first and releases the reader and the connection.
                    throw;
                }
                finally
                {
                    // The reader is closed before the connection, and both closes run whether the
                    // read worked or threw.
                    if (dr != null)
                    {
                        dr.Close();
                    }
                    // The state check skips Close when Open itself threw and the connection never
                    // reached Open.
                    if (oraConn != null && oraConn.State == ConnectionState.Open)
                    {
                        oraConn.Close();
                    }
                }
        }//end of getEventById

        //根据用户和类型获取该用户的Events列表
        public ArrayList getEventByUser(string executer,EventType type)
        {
            ArrayList alist = null;
            // The switch fills this with the procedure name for the requested list; an empty value
            // means no case matched.
            string proc = "";
            OracleConnection oraConn = null;
            // Declared outside try so that finally can close it; the command is created inside try
            // because nothing after the block needs it.
            OracleDataReader dr = null;

            // Each list kind maps to its own procedure, and all of them take the same executer
            // input and return the same cursor.
            switch (type)
            {
                // Example: EventType.EventsToBeDoneToday with executer "u1" calls
                // pa.EventsProfile.EventsToBeDoneToday with "u1" as its input.
                case EventType.EventsToBeDoneToday:
                    proc = "pa.EventsProfile.EventsToBeDoneToday";
                    break;
                case EventType.EventsToBeDoneOtherDay:
                    proc = "pa.EventsProfile.EventsToBeDoneOtherday";
                    break;
                case EventType.EventsFinishedToday:
                    proc = "pa.EventsProfile.EventsFinishedToday";
                    break;
                case EventType.EventsUnFinished:
                    proc = "pa.EventsProfile.EventsUnFinished";
                    break;
                case EventType.EventsExpired:
                    proc = "pa.EventsProfile.EventsExpired";
                    break;
                case EventType.EventsDeleted:
                    proc = "pa.EventsProfile.EventsDeleted";
                    break;
                case EventType.EventHasFinished:
                    proc = "pa.EventsProfile.EventHasFinished";
                    break;
                default:
                    proc = "";
                    break;
            }

            // An EventType value outside the enum leaves proc empty and returns null without
            // touching the database.
            if (proc == "")
            {
                return null;
            }
            else
            {
                try
                {
                    // Nothing is opened before this point, so an empty proc never creates a
                    // connection.
                    oraConn = new OracleConnection(DBHelper.conn);
                    OracleCommand oraCmd = new OracleCommand(proc, oraConn);
                    //定义参数对象
                    OracleParameter par_executer = new OracleParameter("executer", OracleType.VarChar, 20);
                    par_executer.Direction = ParameterDirection.Input;
                    par_executer.Value = executer;
                    // The rows of this output cursor are what the reader loop below walks through.
                    OracleParameter par_eventList = new OracleParameter("eventsList", OracleType.Cursor);
                    par_eventList.Direction = ParameterDirection.Output;

                    oraCmd.Parameters.Add(par_executer);
                    oraCmd.Parameters.Add(par_eventList);


                    oraCmd.CommandType = CommandType.StoredProcedure;

                    if (oraConn.State == ConnectionState.Closed)
                    {
                        oraConn.Open();
                    }
                    dr = oraCmd.ExecuteReader();
                    // The list is created only when the first row arrives, so a user with no
                    // matching tasks gets null, not an empty list.
                    while (dr.Read())
                    {
                        // This is the same thirteen-column mapping as in getEventById; a change to
                        // the cursor's columns has to be made in both places and in the
                        // constructor order.
                        Events ev = new Events(dr.IsDBNull(0)?"":dr.GetString(0),
                                    dr.IsDBNull(1)?"":dr.GetString(1),
                                    dr.IsDBNull(2)?"":dr.GetString(2),
                                    dr.IsDBNull(3)?"":dr.GetString(3),
                                    dr.IsDBNull(4)?"":dr.GetString(4),
                                    dr.IsDBNull(5)?"":dr.GetDateTime(5).ToString(),
                                    dr.IsDBNull(6)?"":dr.GetDateTime(6).ToString(),
                                    dr.IsDBNull(7)?"":dr.GetDateTime(7).ToString(),
                                    dr.IsDBNull(8)?"":dr.GetDateTime(8).ToString(),
                                    dr.IsDBNull(9)?"":dr.GetDateTime(9).ToString(),
                                    dr.IsDBNull(10)?"":dr.GetString(10),
                                    dr.IsDBNull(11)?"":dr.GetString(11),
                                    dr.IsDBNull(12)?"":dr.GetString(12));
                     
                        if (alist == null)
                        {
                            alist = new ArrayList();
                        }
                        // The list keeps the order in which the cursor returned its rows.
                        alist.Add(ev);
                    }
                    // Callers must check for null before using Count.
                    return alist;
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    // Same cleanup as getEventById: close the reader first, then close the
                    // connection only if it reached Open.
                    if (dr != null)
                    {
                        dr.Close();
                    }
                    if (oraConn != null && oraConn.State == ConnectionState.Open)
                    {
                        oraConn.Close();
                    }
                }
            }

        }//end of getEventByUser
		
		
        //根据用户和类型获取一个数据集
		public DataSet getEventByUser(string executer,EventType type,bool isDataSet)
		{
			// The flag only picks this overload; passing false always returns null.
			if (isDataSet == false)
			{
				return null;
			}
			// Reuses the list query, so an EventType outside the enum and a user with no rows both
			// reach the null check below; database errors pass through from that call.
			ArrayList alist = getEventByUser(executer,type);
			// No rows gives null instead of a DataSet with an empty table.
			if (alist == null || alist.Count == 0)
			{
				return null;
			}
			// The set holds one table named "events", which callers can reach as Tables["events"]
			// or Tables[0].
			DataSet eventSet = new DataSet();
            //创建DataSet中的Table
            DataTable eventTable = new DataTable("events");

            // EventId, EventName and EventExer use the default column type, which is also string.
            DataColumn EventId = new DataColumn("EventId");
            DataColumn EventName = new DataColumn("EventName");
            DataColumn EventContent = new DataColumn("EventContent", System.Type.GetType("System.String"));
			// AllowDBNull is true by default for a new DataColumn, so these lines keep that
			// setting; the values copied below come from Events properties, which the readers fill
			// with "" rather than null.
			EventContent.AllowDBNull = true;
            DataColumn EventDesc = new DataColumn("EventDesc", System.Type.GetType("System.String"));
			EventDesc.AllowDBNull = true;
            DataColumn EventExer = new DataColumn("EventExer", System.Type.GetType("System.String"));

            DataColumn PlanBeginTime = new DataColumn("PlanBeginTime", System.Type.GetType("System.String"));
			PlanBeginTime.AllowDBNull = true;
			
            DataColumn PlanFinishTime = new DataColumn("PlanFinishTime", System.Type.GetType("System.String"));
			PlanFinishTime.AllowDBNull = true;
			
            DataColumn FinalFinishTime = new DataColumn("FinalFinishTime", System.Type.GetType("System.String"));
			FinalFinishTime.AllowDBNull = true;

            DataColumn ActBeginTime = new DataColumn("ActBeginTime", System.Type.GetType("System.String"));
			ActBeginTime.AllowDBNull = true;
			
            DataColumn ActFinishTime = new DataColumn("ActFinishTime", System.Type.GetType("System.String"));
			ActFinishTime.AllowDBNull = true;
			
            DataColumn IsFinished = new DataColumn("IsFinished", System.Type.GetType("System.String"));
			IsFinished.AllowDBNull = true;
			
            DataColumn IsExpired = new DataColumn("IsExpired", System.Type.GetType("System.String"));
			IsExpired.AllowDBNull = true;
			
            DataColumn IsDeleted = new DataColumn("IsDeleted", System.Type.GetType("System.String"));
			IsDeleted.AllowDBNull = true;
			
            // Columns are added in the same order as the cursor columns and the constructor
            // arguments, so column i of the table matches cursor column i from the readers.
            eventTable.Columns.Add(EventId);
			eventTable.Columns.Add(EventName);
			eventTable.Columns.Add(EventContent);
			eventTable.Columns.Add(EventDesc);
			eventTable.Columns.Add(EventExer);
			eventTable.Columns.Add(PlanBeginTime);
			eventTable.Columns.Add(PlanFinishTime);
			eventTable.Columns.Add(FinalFinishTime);
			eventTable.Columns.Add(ActBeginTime);
			eventTable.Columns.Add(ActFinishTime);
			eventTable.Columns.Add(IsFinished);
			eventTable.Columns.Add(IsExpired);
			eventTable.Columns.Add(IsDeleted);

			// NewRow gives a detached row with this table's schema, and Rows.Add attaches it; the
			// variable is reused for each row.
			DataRow dr;
			// Rows follow the order in which the procedure returned the tasks.
			for(int i = 0;i<alist.Count;i++)
			{
				// ArrayList stores items as object, so each one is cast back; getEventByUser adds
				// only Events instances.
				Events ev = (Events)alist[i];
				dr = eventTable.NewRow();
				// Columns are set by name, so these assignments do not depend on the order in
				// which the columns were added.
				dr["EventId"] = ev.EventId;
				dr["EventName"] = ev.EventName;
				dr["EventContent"] = ev.EventContent;
				dr["EventDesc"] = ev.EventDesc;
				dr["EventExer"] = ev.EventExer;
				dr["PlanBeginTime"] = ev.PlanBeginTime;
				dr["PlanFinishTime"] = ev.PlanFinishTime;
				dr["FinalFinishTime"] = ev.FinalFinishTime;
				dr["ActBeginTime"] = ev.ActBeginTime;
				dr["ActFinishTime"] = ev.ActFinishTime;
				dr["IsFinished"] = ev.IsFinished;
				dr["IsExpired"] = ev.IsExpired;
				dr["IsDeleted"] = ev.IsDeleted;
				eventTable.Rows.Add(dr);
			}
            //将"Events"的表结构加入到DataSet中
            eventSet.Tables.Add(eventTable);
            // Example: two matching tasks give a set with one table of two rows, each with
            // thirteen string columns.
            return eventSet;
        }
        //end of getEventByUser
    
        //保存关于一个Event的所有信息
        public int saveNewEvent()
        {

            // The connection and command are built before try, so the finally block only covers
            // the Open and execute steps.
            OracleConnection oraConn = new OracleConnection(DBHelper.conn);
            // Takes its input from this instance's properties instead of an argument, so set them
            // first, for example with the ten-argument constructor; EventId and the actual times
            // are not sent.
            OracleCommand oraCmd = new OracleCommand("pa.eventsProfile.NewEventSave", oraConn);
            //定义参数对象

            
            OracleParameter par_eventName = new OracleParameter("eventName", OracleType.VarChar, 4000);
            par_eventName.Direction = ParameterDirection.Input;
            par_eventName.Value = EventName;

            OracleParameter par_eventContent = new OracleParameter("eventContent", OracleType.VarChar, 4000);
            par_eventContent.Direction = ParameterDirection.Input;
            par_eventContent.Value = EventContent;

            OracleParameter par_eventDesc = new OracleParameter("eventDesc", OracleType.VarChar, 4000);
            par_eventDesc.Direction = ParameterDirection.Input;
            par_eventDesc.Value = EventDesc;

            OracleParameter par_eventExer = new OracleParameter("eventExer", OracleType.VarChar, 20);
            par_eventExer.Direction = ParameterDirection.Input;
            par_eventExer.Value = EventExer;

            // The three planned times are bound as DateTime, so their text is converted on the
            // client before the call.
            OracleParameter par_planBeginTime = new OracleParameter("planBeginTime", OracleType.DateTime);
            par_planBeginTime.Direction = ParameterDirection.Input;
            // Convert.ToDateTime parses with the current culture, so the text must be in a format
            // it accepts; a null string gives DateTime.MinValue.
            par_planBeginTime.Value = Convert.ToDateTime(PlanBeginTime);

            OracleParameter par_planFinishTime = new OracleParameter("planFinishTime", OracleType.DateTime);
            par_planFinishTime.Direction = ParameterDirection.Input;
            // Text written by the readers' DateTime.ToString() converts back when written and read
            // under the same culture; the empty string that the readers give for a null column
            // makes Convert.ToDateTime throw FormatException.
            par_planFinishTime.Value = Convert.ToDateTime(PlanFinishTime);

            OracleParameter par_finalFinishTime = new OracleParameter("finalFinishTime", OracleType.DateTime);
            par_finalFinishTime.Direction = ParameterDirection.Input;
            par_finalFinishTime.Value = Convert.ToDateTime(FinalFinishTime);


            OracleParameter par_isFinished = new OracleParameter("isFinished", OracleType.VarChar, 1);
            par_isFinished.Direction = ParameterDirection.Input;
            par_isFinished.Value = IsFinished;

            OracleParameter par_isExpired = new OracleParameter("isExpired", OracleType.VarChar, 1);
            par_isExpired.Direction = ParameterDirection.Input;
            par_isExpired.Value = IsExpired;

            OracleParameter par_isDeleted = new OracleParameter("isDeleted", OracleType.VarChar, 1);
            par_isDeleted.Direction = ParameterDirection.Input;
            par_isDeleted.Value = IsDeleted;

            // After ExecuteNonQuery, this output holds the status code that the check below tests.
            OracleParameter par_result = new OracleParameter("result", OracleType.Int32);
            par_result.Direction = ParameterDirection.Output;

            // The order of these Add calls sets the parameter indexes, and result must stay at
            // index 10 for the check below.
            oraCmd.Parameters.Add(par_eventName);
            oraCmd.Parameters.Add(par_eventContent);
            oraCmd.Parameters.Add(par_eventDesc);
            oraCmd.Parameters.Add(par_eventExer);
            oraCmd.Parameters.Add(par_planBeginTime);
            oraCmd.Parameters.Add(par_planFinishTime);
            oraCmd.Parameters.Add(par_finalFinishTime);
            oraCmd.Parameters.Add(par_isFinished);
            oraCmd.Parameters.Add(par_isExpired);
            oraCmd.Parameters.Add(par_isDeleted);
            oraCmd.Parameters.Add(par_result);

            oraCmd.CommandType = CommandType.StoredProcedure;

            try
            {
                if (oraConn.State == ConnectionState.Closed)
                {
                    oraConn.Open();
                }
                // ExecuteNonQuery fills the output parameter, and its own return value is not
                // used.
                oraCmd.ExecuteNonQuery();
                // Only an output of exactly 1 counts as success; any other number gives -1, and a
                // failed call throws.
                if (Int32.Parse(oraCmd.Parameters[10].Value.ToString())==1)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
            catch (Exception)
            {
                // The exception is rethrown as it is, so callers see the provider's error after
                // the connection has been closed.
                throw;
            }
            finally
            {
                // No reader is opened here, so only the connection needs closing; if Open threw,
                // the state is not Open and Close is skipped.
                if (oraConn.State == ConnectionState.Open)
                {
                    oraConn.Close();
                }
            }
        }//end of saveNewEvent

        //保存一个Event的状态信息
        public int saveEventByObject(Events ev)
        {
            // Updates the status fields of the event passed in, not of this instance; only
            // EventId, the two actual times and the three flags are sent.
            OracleConnection oraConn = new OracleConnection(DBHelper.conn);
            OracleCommand oraCmd = new OracleCommand("pa.eventsProfile.SaveEventStatus", oraConn);
            //定义参数对象

            OracleParameter par_eventId = new OracleParameter("var_eventid", OracleType.VarChar, 20);
            par_eventId.Direction = ParameterDirection.Input;
            // EventId is the only key sent, so ev needs one, as the readers and the
            // thirteen-argument constructor provide.
            par_eventId.Value = ev.EventId;

            // Unlike saveNewEvent, the actual times are bound as VarChar, so no date conversion
            // happens on the client.
            OracleParameter par_actBeginTime = new OracleParameter("var_actbegintime", OracleType.VarChar, 20);
            par_actBeginTime.Direction = ParameterDirection.Input;
            // The text "sysdate" is passed through as is for the procedure to handle, so both
            // times here go over as strings of up to 20 characters.
            par_actBeginTime.Value = ev.ActBeginTime=="sysdate"?"sysdate":ev.ActBeginTime;

            OracleParameter par_actFinishTime = new OracleParameter("var_actfinishtime", OracleType.VarChar, 20);
            par_actFinishTime.Direction = ParameterDirection.Input;
            par_actFinishTime.Value = ev.ActFinishTime=="sysdate"?"sysdate":ev.ActFinishTime;

            OracleParameter par_isFinished = new OracleParameter("var_isfinished", OracleType.VarChar, 1);
            par_isFinished.Direction = ParameterDirection.Input;
            par_isFinished.Value = ev.IsFinished;

            OracleParameter par_isExpired = new OracleParameter("var_isexpired", OracleType.VarChar, 1);
            par_isExpired.Direction = ParameterDirection.Input;
            par_isExpired.Value = ev.IsExpired;

            OracleParameter par_isDeleted = new OracleParameter("var_isdeleted", OracleType.VarChar, 1);
            par_isDeleted.Direction = ParameterDirection.Input;
            par_isDeleted.Value = ev.IsDeleted;

            OracleParameter par_result = new OracleParameter("result", OracleType.Int32);
            par_result.Direction = ParameterDirection.Output;

            oraCmd.Parameters.Add(par_eventId);
            oraCmd.Parameters.Add(par_actBeginTime);
            oraCmd.Parameters.Add(par_actFinishTime);
            oraCmd.Parameters.Add(par_isFinished);
            oraCmd.Parameters.Add(par_isExpired);
            oraCmd.Parameters.Add(par_isDeleted);
            oraCmd.Parameters.Add(par_result);
            oraCmd.CommandType = CommandType.StoredProcedure;

            try
            {
                if (oraConn.State == ConnectionState.Closed)
                {
                    oraConn.Open();
                }
                oraCmd.ExecuteNonQuery();

                // Index 6 is the result parameter because it was added seventh; the procedure's
                // raw code is returned.
                return Int32.Parse(oraCmd.Parameters[6].Value.ToString());
            }
            catch (Exception)
            {
                // Rethrown without being wrapped; the finally block closes the connection before
                // the exception reaches the caller.
                throw;
            }
            finally
            {
                if (oraConn.State == ConnectionState.Open)
                {
                    oraConn.Close();
                }
            }

        }

        //保存对一个Event的所有信息的修改
        public int SaveEvent(Events ev)
        {
            // Sends every stored field of ev from its properties, thirteen inputs plus the result
            // output, and returns the procedure's code unchanged.
            OracleConnection oraConn = new OracleConnection(DBHelper.conn);
            OracleCommand oraCmd =
                new OracleCommand("pa.eventsProfile.SaveEvent", oraConn);
            //定义参数对象

            OracleParameter par_eventId = new OracleParameter("var_eventId", OracleType.VarChar, 20);
            par_eventId.Direction = ParameterDirection.Input;
            par_eventId.Value = ev.EventId;
			
            // The name, content and description are declared at 4000 characters each, and the
            // executer at 20.
            OracleParameter par_eventName = new OracleParameter("var_eventName", OracleType.VarChar, 4000);
            par_eventName.Direction = ParameterDirection.Input;
            par_eventName.Value = ev.EventName;

            OracleParameter par_eventContent = new OracleParameter("var_eventContent", OracleType.VarChar, 4000);
            par_eventContent.Direction = ParameterDirection.Input;
            par_eventContent.Value = ev.EventContent;

            OracleParameter par_eventDesc = new OracleParameter("var_eventDesc", OracleType.VarChar, 4000);
            par_eventDesc.Direction = ParameterDirection.Input;
            par_eventDesc.Value = ev.EventDesc;

            OracleParameter par_eventExer = new OracleParameter("var_eventExer", OracleType.VarChar, 20);
            par_eventExer.Direction = ParameterDirection.Input;
            par_eventExer.Value = ev.EventExer;

            // Unlike saveNewEvent, dates here go as text of up to 20 characters, as produced by
            // the readers above.
            OracleParameter par_planBeginTime = new OracleParameter("var_planBeginTime", OracleType.VarChar, 20);
            par_planBeginTime.Direction = ParameterDirection.Input;
            // Each time value has to fit in the declared 20 characters, whether it came from a
            // reader's DateTime.ToString() or was set by a caller.
            par_planBeginTime.Value = ev.PlanBeginTime;

            OracleParameter par_planFinishTime = new OracleParameter("var_planFinishTime", OracleType.VarChar, 20);
            par_planFinishTime.Direction = ParameterDirection.Input;
            par_planFinishTime.Value = ev.PlanFinishTime;

            OracleParameter par_finalFinishTime = new OracleParameter("var_finalFinishTime", OracleType.VarChar, 20);
            par_finalFinishTime.Direction = ParameterDirection.Input;
            par_finalFinishTime.Value = ev.FinalFinishTime;

            OracleParameter par_actBeginTime = new OracleParameter("var_actBeginTime", OracleType.VarChar, 20);
            par_actBeginTime.Direction = ParameterDirection.Input;
            // The actual times are sent as given, including the "" that the readers produce when
            // the column was null.
            par_actBeginTime.Value = ev.ActBeginTime;

            OracleParameter par_actFinishTime = new OracleParameter("var_actFinishTime", OracleType.VarChar, 20);
            par_actFinishTime.Direction = ParameterDirection.Input;
            par_actFinishTime.Value = ev.ActFinishTime;

            OracleParameter par_isFinished = new OracleParameter("var_isFinished", OracleType.VarChar, 1);
            par_isFinished.Direction = ParameterDirection.Input;
            par_isFinished.Value = ev.IsFinished;

            OracleParameter par_isExpired = new OracleParameter("var_isExpired", OracleType.VarChar, 1);
            par_isExpired.Direction = ParameterDirection.Input;
            par_isExpired.Value = ev.IsExpired;

            OracleParameter par_isDeleted = new OracleParameter("var_isDeleted", OracleType.VarChar, 1);
            par_isDeleted.Direction = ParameterDirection.Input;
            par_isDeleted.Value = ev.IsDeleted;

            OracleParameter par_result = new OracleParameter("result", OracleType.Int32);
            par_result.Direction = ParameterDirection.Output;

            // The thirteen fields are added in constructor order, followed by the result output.
            oraCmd.Parameters.Add(par_eventId);
            oraCmd.Parameters.Add(par_eventName);
            oraCmd.Parameters.Add(par_eventContent);
            oraCmd.Parameters.Add(par_eventDesc);
            oraCmd.Parameters.Add(par_eventExer);
            oraCmd.Parameters.Add(par_planBeginTime);
            oraCmd.Parameters.Add(par_planFinishTime);
            oraCmd.Parameters.Add(par_finalFinishTime);
            oraCmd.Parameters.Add(par_actBeginTime);
            oraCmd.Parameters.Add(par_actFinishTime);
            oraCmd.Parameters.Add(par_isFinished);
            oraCmd.Parameters.Add(par_isExpired);
            oraCmd.Parameters.Add(par_isDeleted);
            oraCmd.Parameters.Add(par_result);

            oraCmd.CommandType = CommandType.StoredProcedure;

            try
            {
                if (oraConn.State == ConnectionState.Closed)
                {
                    oraConn.Open();
                }
                oraCmd.ExecuteNonQuery();

                // Index 13 is result, the fourteenth parameter added; moving any Add call changes
                // it.
                return Int32.Parse(oraCmd.Parameters[13].Value.ToString());
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Runs whether Parse succeeded or threw, so the connection does not stay open
                // after a failed call.
                if (oraConn.State == ConnectionState.Open)
                {
                    oraConn.Close();
                }
            }
        }//end of SaveEvent
    }
}
