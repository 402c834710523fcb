/*
 * Logs at debug level each message that passes through the inspector, both received and sent, on
 * the service side and the client side. Each method buffers the message, replaces the caller's
 * message with a fresh copy from the buffer, and logs a second copy. This is needed because a WCF
 * Message can be read only once, and logging the original would leave nothing for the channel to
 * process. Both request hooks return null, so no correlation state reaches the reply hooks.
 */
using System;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using log4net;

namespace PriviLix.InetPipeline.ServiceModel
{
	public class ConsoleOutputMessageInspector : IClientMessageInspector, IDispatchMessageInspector
	{
		private static readonly ILog _log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

		#region IDispatchMessageInspector Members

		public object AfterReceiveRequest(ref System.ServiceModel.Channels.Message request,
												IClientChannel channel, InstanceContext instanceContext)
		{
			// Int32.MaxValue as the buffer size limit lets messages of any practical size be
			// copied.
			MessageBuffer buffer = request.CreateBufferedCopy(Int32.MaxValue);
			request = buffer.CreateMessage();
			_log.Debug(string.Format("Received:{0}{1}",Environment.NewLine, buffer.CreateMessage()));
			return null;
		}

		#endregion

		#region IClientMessageInspector Members

		public void BeforeSendReply(ref System.ServiceModel.Channels.Message reply,
		                            object correlationState)
		{
			MessageBuffer buffer = reply.CreateBufferedCopy(Int32.MaxValue);
			reply = buffer.CreateMessage();
			_log.Debug(string.Format("Sending:{0}{1}", Environment.NewLine, buffer.CreateMessage()));
		}

		public void AfterReceiveReply(ref System.ServiceModel.Channels.Message reply,
		                              object correlationState)
		{
			MessageBuffer buffer = reply.CreateBufferedCopy(Int32.MaxValue);
			reply = buffer.CreateMessage();
			_log.Debug(string.Format("Sending:{0}{1}", Environment.NewLine, buffer.CreateMessage()));
		}

		public object BeforeSendRequest(ref System.ServiceModel.Channels.Message request, IClientChannel channel)
		{
			MessageBuffer buffer = request.CreateBufferedCopy(Int32.MaxValue);
			request = buffer.CreateMessage();
			_log.Debug(string.Format("Received:{0}{1}", Environment.NewLine, buffer.CreateMessage()));
			return null;
		}

		#endregion
	}
}
