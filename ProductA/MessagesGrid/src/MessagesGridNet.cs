/*
 * Keeps an ordered list of message descriptors and a list of attached visualizers, and keeps every
 * visualizer in step with that list. Adding or removing a message updates the list, recomputes
 * MsgDigits, tells each display, then raises MessagesCountChanged, in that order. Selection and
 * double-click events from a display flow into the store, which highlights the selected message on
 * every display before raising the event again to its own subscribers. Static helpers build stores
 * filled with random messages.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

//assembly info
[assembly: 
    System.Reflection.AssemblyVersion("1.0.0.0")]

namespace MessagesGrid {
    public enum MessageType { Error=0, Warning=1, Note=2 }

    public interface IBasicMessageDescriptor {
        /// <summary>
        /// Messages are found by this guid throughout the store and the visualizers.
        /// </summary>
        Guid MsgGuid { get; }
        MessageType MsgType { get; }
        ITextTranslator MessageTranslator { get; set; }
        event EventHandler PropertyChanged;
        string  AssociationContext { get; }
        string AssociationTag { get; }
    }

    public interface IMessagesStoreVisualizer {
        /// <summary>
        /// Receives the whole store; MessagesStore calls it when a display connects and again on
        /// Localize.
        /// </summary>
        void PublishMessagesStore(MessagesStore m);

        // remove all visual representation of the messages store
        void Disconnect();
        
        // add, delete or just de-/activate a message in the visualizer
        void AddMessage(IBasicMessageDescriptor md, int index);
        void DeleteMessage(Guid argGuid);
        void HighlightMessage(Guid argGuid);

        // events emanating from the user interface
        event MessagesGridControl.MessageEvent MessageSelected;
        event MessagesGridControl.MessageEvent MessageDblClicked;
    }

    // store of messages, that fires a number of events
    // and provides a number of messages
    public class MessagesStore {
        /// <summary>
        /// Kept in insertion order; indexes returned by GetMessageIndex refer to positions in this
        /// list.
        /// </summary>
        public List<IBasicMessageDescriptor> Messages = new List<IBasicMessageDescriptor>() ;
        /// <summary>
        /// Filled through ConnectTo; each entry is told about every add, remove and highlight.
        /// </summary>
        public List<IMessagesStoreVisualizer> Displays = new List<IMessagesStoreVisualizer>();

        readonly Color _bgColorError = Color.Salmon;
        readonly Color _bgColorWarning = Color.PaleGoldenrod;
        readonly Color _bgColorNote = Color.PaleTurquoise;
        readonly Color _bgColorClear = SystemColors.Window;
        /// <summary>
        /// Number of decimal digits in the current message count, never below 1; recomputed by
        /// RefreshDigits after every add and remove.
        /// </summary>
        public int MsgDigits{ get; private set; }
        
        /// <summary>
        /// Shared by all instances and assigned only in the constructor, so the static random
        /// helpers need a MessagesStore to have been constructed first; each new store replaces the
        /// generator.
        /// </summary>
        private static Random _rndGen=null;

        public MessagesStore() {
            _rndGen = new Random();
            MsgDigits = 1;

        }

        private void BindVisualizerEvents(IMessagesStoreVisualizer v) {
            v.MessageSelected += VMessageSelected;
            v.MessageDblClicked += VMessageDblClicked;
        }

        public event EventHandler MessagesCountChanged;

        public event MessagesGridControl.MessageEvent MessageSelected;
        public event MessagesGridControl.MessageEvent MessageDblClicked;

        /// <summary>
        /// Highlights the message on every display without raising MessageSelected.
        /// </summary>
        public void ActivateMessage(Guid argGuid) {
            foreach (IMessagesStoreVisualizer v in Displays)
                v.HighlightMessage(argGuid);
        }

        // add a message
        public virtual void AddMessage(IBasicMessageDescriptor m){
            Messages.Add(m);
            RefreshDigits();
            
            // The index passed is the new count, so the first message goes in as 1, the second as
            // 2, and so on.
            foreach(IMessagesStoreVisualizer v in Displays)
                v.AddMessage( m, Messages.Count);
           
            TryFireMsgCountChanged();
        }
        
        // remove message with the given guid
        public void RemoveMessage(Guid argMsgGuid) {
            // Unknown guids are ignored without notifying displays or firing events.
            int index = GetMessageIndex(argMsgGuid);
            if (index < 0)
                return;
            
            Messages.RemoveAt(index);
            RefreshDigits();
            
            foreach(IMessagesStoreVisualizer v in Displays)
                v.DeleteMessage(argMsgGuid);
           
            TryFireMsgCountChanged();
        }

        // remove all messages
        public void RemoveAllMessages(){
            while(Messages.Count>0) RemoveMessage(Messages[0].MsgGuid);
        }
   
        /// <summary>
        /// Hands the whole store again to every display, the same call ConnectTo makes for a new
        /// display.
        /// </summary>
        public void Localize() {
            foreach (IMessagesStoreVisualizer d in Displays)
                d.PublishMessagesStore(this);
        }

        /// <summary>
        /// Counts all three types in one pass; two errors and one note give (2, 0, 1).
        /// </summary>
        public MessageStatistics GetMessageStatistics() {
            int nErr = 0;
            int nWarn = 0;
            int nNote = 0;
            foreach (IBasicMessageDescriptor msg in Messages) {
                switch (msg.MsgType) { 
                    case MessageType.Error:
                        nErr++;
                        break;
                    case MessageType.Warning:
                        nWarn++;
                        break;
                    case MessageType.Note:
                        nNote++;
                        break;
                }
            }

            MessageStatistics stats = new MessageStatistics(nErr, nWarn, nNote);

            return stats;
        }

        /// <summary>
        /// Null and already connected visualizers are ignored, so each display's events are bound
        /// only once; a new display then receives the full store.
        /// </summary>
        public void ConnectTo(IMessagesStoreVisualizer v) {
            if (v == null)
                return;

            if (Displays.Contains(v))
                return;

            Displays.Add(v);
            BindVisualizerEvents(v);
            v.PublishMessagesStore(this);
        }

        // event callbacks on visualizer events
        private void VMessageDblClicked(IBasicMessageDescriptor message) {
            if (MessageDblClicked != null)
                MessageDblClicked(message);
        }
        
        private void VMessageSelected(IBasicMessageDescriptor message) {
            // A null selection becomes Guid.Empty, which is still passed to HighlightMessage on
            // every display before subscribers are notified.
            Guid selectedGuid = (message != null) ? message.MsgGuid : Guid.Empty;
            foreach (IMessagesStoreVisualizer v in Displays)
                v.HighlightMessage(selectedGuid);
            
            if (MessageSelected != null)
                MessageSelected(message);
        }

        // get the overall background color
        public Color GetStatusColor() {
            // Checks severity from highest down, so any error wins: one error plus five notes
            // yields the error color, and an empty list yields the window color.
            int numError = GetNumberOfMessagesOfType(MessageType.Error);
            if (numError > 0)
                return _bgColorError;

            int numWarning = GetNumberOfMessagesOfType(MessageType.Warning);
            if (numWarning > 0)
                return _bgColorWarning;

            int numNote = GetNumberOfMessagesOfType(MessageType.Note);
            if (numNote > 0)
                return _bgColorNote;

            return _bgColorClear;
        }

        /// <summary>
        /// Used by GetStatusColor; each call walks the whole list.
        /// </summary>
        protected int GetNumberOfMessagesOfType(MessageType mt) {
            int num = 0;
            foreach (IBasicMessageDescriptor msg in Messages)
                num += (msg.MsgType == mt) ? 1 : 0;
            return num;
        }

        // return message index for a given guid
        public int GetMessageIndex(Guid argGuid) {
            // Linear scan that returns the first match, or -1 when no message has that guid.
            for (int ii = 0; ii < Messages.Count; ii++)
                if (Messages[ii].MsgGuid ==  argGuid)
                    return ii;

            return -1;
        }

        public IBasicMessageDescriptor GetMessageByGuid(Guid argGuid) {
            int index = GetMessageIndex(argGuid);
            if (index < 0)
                return null;

            return Messages[index];
        }

        /// <summary>
        /// Raised after the displays have been updated, so handlers see the new Messages count.
        /// </summary>
        private void TryFireMsgCountChanged() {
            if (this.MessagesCountChanged != null)
                this.MessagesCountChanged(this, new EventArgs());
        }
        
        private void RefreshDigits(){
         // Worked values: 0 messages uses Max(1, 0) = 1, log10 gives 0, plus 1 is 1 digit; 10
         // gives 1 + 1 = 2; 99 gives floor(1.996 + 1) = 2; 100 gives 3.
         MsgDigits = (int) System.Math.Floor( 
                    System.Math.Log10(System.Math.Max(1, Messages.Count))+1
                );
        }

        public static MessagesStore GetRandomMessagesStore() {
            
            // Creating the store also sets the shared generator that GetRandomMessage relies on.
            MessagesStore ms = new MessagesStore();
            Random rnd = new Random();
            // The upper bound is exclusive, so the store gets 12 to 35 messages.
            int numMessages = rnd.Next(12, 36);
            for (int ii = 0; ii < numMessages; ii++) {
                IBasicMessageDescriptor msg = GetRandomMessage();
                ms.AddMessage(msg);
            }
            return ms;
        }

        public static IBasicMessageDescriptor GetRandomMessage() {
            MessageDescriptor md = new MessageDescriptor(GetRandomMessageType(), GetRandomText());
            
            return md;
        }

        private static MessageType GetRandomMessageType() {
            // Next(0, 3) yields 0, 1 or 2, one value for each message type.
            int num = _rndGen.Next(0, 3);

            switch (num) { 
                case 0:
                    return MessageType.Error;
                case 1:
                    return MessageType.Warning;
                case 2:
                    return MessageType.Note;
            }
            return MessageType.Note;
        }

        private static string GetRandomText() {
            string str = string.Empty;
            // Gives 6 to 19 words of 4 to 11 characters each, with character codes from 97 to 121,
            // since every upper bound is exclusive.
            int numWords = _rndGen.Next(6, 20);
            for (int ii = 0; ii < numWords; ii++) {
                str += " ";
                int chPerWord = _rndGen.Next(4, 12);
                for (int jj = 0; jj < chPerWord; jj++) {
                    int chr = _rndGen.Next(97, 122);
                    str += Convert.ToChar(chr);
                }
            }
            // Trim drops the space added before the first word.
            return str.Trim();
        }
    }

    /// <summary>
    /// Fixed per-type counts as returned by GetMessageStatistics.
    /// </summary>
    public class MessageStatistics {
        public readonly int NumberOfErrors;
        public readonly int NumberOfWarnings;
        public readonly int NumberOfNotes;

        public MessageStatistics(int ne, int nw, int nn) {
            NumberOfErrors = ne;
            NumberOfWarnings = nw;
            NumberOfNotes = nn;
        }

        public static MessageStatistics EmptyStats() {
            MessageStatistics stats = new MessageStatistics(0, 0, 0);
            return stats;
        }
    }
}
