namespace ValroLix.PublishingExplorer2.AddinController.ProgressWebService
{
	using System.Web.Services.Protocols;
	using System.IO;

	class ProgressExtension : SoapExtension, System.IDisposable
	{
		private Stream oldStream;
		private Stream newStream;

		const int BUFFER_SIZE = 8192;
		byte[] bufferIn;

		bool isAfterSerialization;

		public override void ProcessMessage(SoapMessage message)
		{
			if (message != null)
			{
				switch (message.Stage)
				{
					case SoapMessageStage.AfterSerialize:
						this.isAfterSerialization = true;
						break;

					case SoapMessageStage.BeforeDeserialize:
						SoapClientMessage clientMessage = (SoapClientMessage)message;
						ProgressClient client = (ProgressClient)clientMessage.Client;

						int transferSize = client.TransferSize;
						if (transferSize > 0)
						{
							// if this is the first chunk we are reading, then lets inicialize the progress, othervise the
							// progress is updated by the client with addings from other chunks.
							bool isInitializeNeeded = !client.Progress.IsInit;

							try
							{
								// Aims at about 100 progress steps, capped at the buffer size:
								// 500,000 bytes gives 5,000-byte reads, 2,000,000 gives 8,192.
								int chunkLength = transferSize / 100;

								if (chunkLength > BUFFER_SIZE)
									chunkLength = BUFFER_SIZE;

								if (isInitializeNeeded)
									client.Progress.Initialize(transferSize, chunkLength);

								int actuallyRead;
								while ((actuallyRead = this.oldStream.Read(bufferIn, 0, chunkLength)) > 0)
								{
									this.newStream.Write(bufferIn, 0, actuallyRead);
									client.Progress.Next();
								}
							}
							finally
							{
								// Rewind so the deserializer reads the buffered reply from its
								// start, even when copying failed.
								this.newStream.Seek(0, SeekOrigin.Begin);
								if (isInitializeNeeded)
									client.Progress.Complete();
							}
						}
						else
						{
							// A reply of no or unknown length (e.g. chunked) is copied whole,
							// without progress steps.
							this.oldStream.CopyTo(this.newStream);
							this.newStream.Seek(0, SeekOrigin.Begin);
						}

						break;
				}
			}
		}

		public override Stream ChainStream(Stream stream)
		{
			// Only the response stream is swapped: the flag is set at AfterSerialize, so the reply
			// is buffered while the request is written straight through.
			if (this.isAfterSerialization)
			{
				this.oldStream = stream;
				this.newStream = new MemoryStream();
				this.bufferIn = new byte[BUFFER_SIZE];
				return this.newStream;
			}
			else
				return stream;
		}

		public override object GetInitializer(System.Type serviceType)
		{
			return null;
		}

		public override object GetInitializer(LogicalMethodInfo methodInfo, SoapExtensionAttribute attribute)
		{
			return null;
		}

		public override void Initialize(object initializer)
		{
			// Reset per call so each call starts on the request side.
			this.isAfterSerialization = false;
		}

		private void Dispose(bool disposing)
		{
			if (disposing && this.newStream != null)
			{
				this.newStream.Dispose();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}

	/// <summary>
	/// Hooks ProgressExtension into a proxy method, so the reply of that call moves the progress
	/// bar while it comes down.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.Method)]
	class ProgressExtensionAttribute : SoapExtensionAttribute
	{
		public override System.Type ExtensionType
		{
			get { return typeof(ProgressExtension); }
		}

		public override int Priority { get; set; }
	}
}
