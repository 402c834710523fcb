using System.ServiceModel.Channels;

namespace PriviLix.InetPipeline.Encoder
{
	/// <summary>
	/// The message encoding of the PRIVILIX protocol, used by the host's endpoints and by the
	/// Emulator's client. The repository holds no other wire format for it, so it hands each
	/// message to the text (SOAP) encoder.
	/// </summary>
	public class PriviLixMessageEncodingBindingElement : MessageEncodingBindingElement
	{
		private readonly TextMessageEncodingBindingElement _innerBindingElement;

		public PriviLixMessageEncodingBindingElement()
			: this(new TextMessageEncodingBindingElement())
		{
		}

		private PriviLixMessageEncodingBindingElement(TextMessageEncodingBindingElement innerBindingElement)
		{
			_innerBindingElement = innerBindingElement;
		}

		public override MessageVersion MessageVersion
		{
			get { return _innerBindingElement.MessageVersion; }
			set { _innerBindingElement.MessageVersion = value; }
		}

		public override MessageEncoderFactory CreateMessageEncoderFactory()
		{
			return _innerBindingElement.CreateMessageEncoderFactory();
		}

		public override BindingElement Clone()
		{
			return new PriviLixMessageEncodingBindingElement((TextMessageEncodingBindingElement)_innerBindingElement.Clone());
		}

		public override IChannelFactory<TChannel> BuildChannelFactory<TChannel>(BindingContext context)
		{
			context.BindingParameters.Add(this);
			return context.BuildInnerChannelFactory<TChannel>();
		}

		public override IChannelListener<TChannel> BuildChannelListener<TChannel>(BindingContext context)
		{
			context.BindingParameters.Add(this);
			return context.BuildInnerChannelListener<TChannel>();
		}
	}
}
