/*
 * Builds event-argument objects for log entries of six kinds: application, operation,
 * communication, warning, operation check and exception. Each non-exception kind has a pair of
 * factories. The short overload passes true so the entry is stamped with the current local time.
 * The long overload leaves OccurTime at DateTime.MinValue when told not to stamp it. The kind
 * decides whether Src or Target is filled. Exception entries always get the current time, a fixed
 * target and a one-line message.
 */
using System;

namespace Torvofen.EtubeCommons
{
	using LogKind = Torvofen.EtubeData.Constants.LogKind;

	public class LogEventArgs : EventArgs
	{
		public LogKind Kind{get;set;}
		public string Message{get;set;}
		public string Src { get; set; }
		public string Target { get; set; }
		public DateTime OccurTime{get;set;}
		public string ExceptionKind { get; set; }
        public bool Fwupdate { get; set; }
		public LogEventArgs()
		{
			// DateTime.MinValue marks an entry with no recorded time, which is what factories keep
			// when useOccurTime is false.
			this.OccurTime = DateTime.MinValue;
		}
        /// <summary>
        /// Always stamps the current time and copies fwUupdate into Fwupdate.
        /// </summary>
        public static LogEventArgs CreateApplicationArgs(string msg, bool fwUupdate)
        {
            return CreateApplicationArgs(msg, true, fwUupdate);
        }
		public static LogEventArgs CreateApplicationArgs(string msg, bool useOccurTime, bool fwUupdate)
		{
			var ret = new LogEventArgs();
			ret.Kind = LogKind.Application;
			ret.Message = msg;
            ret.Fwupdate = fwUupdate;
			if (useOccurTime) {
				ret.OccurTime = DateTime.Now;
			} 
			return ret;
		}

		public static LogEventArgs CreateOperationArgs(string src, string msg)
		{
			return CreateOperationArgs(src, msg, true);
		}
		public static LogEventArgs CreateOperationArgs(string src ,string msg, bool useOccurTime)
		{
			var ret = new LogEventArgs();
			ret.Kind = LogKind.Operation;
			ret.Src = src;
			ret.Message = msg;
			if (useOccurTime) {
				ret.OccurTime = DateTime.Now;
			} 
			return ret;
		}

		public static LogEventArgs CreateCommunicationArgs(string target ,string msg)
		{
			return CreateCommunicationArgs(target, msg, true);
		}

		public static LogEventArgs CreateCommunicationArgs(string target ,string msg, bool useOccurTime)
		{
			var ret = new LogEventArgs();
			ret.Kind = LogKind.Communication;
			ret.Target = target;
			ret.Message = msg;
			if (useOccurTime) {
				ret.OccurTime = DateTime.Now;
			} 
			return ret;
		}

		public static LogEventArgs CreateWarningArgs(string msg)
		{
			return CreateWarningArgs(msg, true);
		}

		public static LogEventArgs CreateWarningArgs(string msg, bool useOccurTime)
		{
			var ret = new LogEventArgs();
			ret.Kind = LogKind.Warning;
			ret.Message = msg;
			if (useOccurTime) {
				ret.OccurTime = DateTime.Now;
			} 
			return ret;
		}


		public static LogEventArgs CreateOperationCheckArgs(string target, string msg)
		{
			return CreateOperationCheckArgs(target, msg, true);
		}

		public static LogEventArgs CreateOperationCheckArgs(string target, string msg, bool useOccurTime)
		{
			var ret = new LogEventArgs();
			ret.Kind = LogKind.OperationCheck;
			ret.Target = target;
			ret.Message = msg;
			if (useOccurTime) {
				ret.OccurTime = DateTime.Now;
			} 
			return ret;
		}

		public static LogEventArgs CreateExceptionArgs(Exception exc)
		{
			// "EXC" is the exception kind used when the caller supplies none.
			return CreateExceptionArgs("EXC", exc);
		}

		public static LogEventArgs CreateExceptionArgs(string exceptionKind, Exception exc)
		{
			// exc.ToString() carries the type, message and stack trace, and a null exc throws
			// here.
			return CreateExceptionArgs(exceptionKind, exc.ToString());
		}

		public static LogEventArgs CreateExceptionArgs(string exceptionKind, string message)
		{
			// Replacing Environment.NewLine folds a multi-line stack trace into one line, so
			// "A\r\nB" on Windows becomes "A B". A lone "\n" there stays, and a null message
			// throws.
			return new LogEventArgs()
			{
				Kind = LogKind.Exception
				, Target = "E-tube Project"
				, Message = message.Replace(Environment.NewLine, " ")
				, OccurTime = DateTime.Now 
				, ExceptionKind = exceptionKind
			};
		}
	}
}
