/*
 * A MessagesStore that sets itself as the translator of each added message, so message content is
 * localized through TEXT.GetString with the module tag given at construction.
 */
using System.Text;
using VelnoTro.Core.Utils;
using VelnoTro.Local;
using MessagesGrid;

namespace VelnoTro.Lib
{
	public class MessagesStoreExt: MessagesStore, ITextTranslator
	{
		private readonly string _moduleTag;

		public MessagesStoreExt(string moduleTag)
		{
			_moduleTag = moduleTag;
		}

		#region Overrides of MessagesStore

		public override void AddMessage(IBasicMessageDescriptor m)
		{
			// The translator is assigned before base.AddMessage, so the message already has it
			// when it is stored.
			m.MessageTranslator = this;
			base.AddMessage(m);
		}

		#endregion

		#region Implementation of ITextTranslator

		public string GetString(string msgContent)
		{
			return GetStringText(msgContent);
		}

		private string GetStringText(string msg)
		{
            return TEXT.GetString(msg, _moduleTag);
		} 

		#endregion
	}
}
