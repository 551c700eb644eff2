/*
 * Provides pieces for a message list: a toolbar renderer that paints checked toggle buttons with a
 * pale fill and a goldenrod border, a message record, a parser from text to message kind, and a
 * fallback translator that maps a few fixed keys to English. A message record's displayed text
 * comes from its tag passed through whichever translator is currently assigned. Because the
 * translator can be set after construction, the displayed text can change later, and
 * PropertyChanged signals each assignment.
 */
#region using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using MessagesGrid;

#endregion

namespace MessagesGrid
{
  class CheckedButtonRenderer : ToolStripProfessionalRenderer
  {
    /// <summary>
    /// Created once and reused for every checked button that is not hovered.
    /// </summary>
    private readonly Brush _bgBrush = new SolidBrush (Color.FromArgb (255, 239, 187));

    protected override void OnRenderButtonBackground (ToolStripItemRenderEventArgs e)
    {
      var b = e.Item as ToolStripButton;
      // Only buttons that toggle on click and are currently checked get the custom background; all
      // others fall through to the base renderer.
      if (b != null && b.CheckOnClick && b.Checked)
        {
          var r = new Rectangle (Point.Empty, e.Item.Size);
          // One pixel smaller than the item, because DrawRectangle outlines width+1 by height+1
          // pixels, so a full-size rectangle would lose its right and bottom edges.
          var r2 = new Rectangle (0, 0, e.Item.Width - 1, e.Item.Height - 1);
          // A hovered checked button uses the system highlight color instead of the pale fill.
          var brush = e.Item.Selected ? new SolidBrush (ProfessionalColors.ButtonCheckedHighlight) : _bgBrush;
          e.Graphics.FillRectangle (brush, r);
          e.Graphics.DrawRectangle (Pens.Goldenrod, r2);
          return;
        }

      base.OnRenderButtonBackground (e);
    }
  }

  /// <summary>
  /// Describes a single reported message.
  /// </summary>
  public class MessageDescriptor : IBasicMessageDescriptor
  {
    private readonly string _msgTag;
    private ITextTranslator _messageTranslator;

    #region Properties

    public Guid MsgGuid { get; private set; }

    public MessageType MsgType { get; private set; }

    #endregion

    public override string ToString()
    {
      // With no translator the raw tag is shown; with one, whatever it returns for the tag.
      string translatedString = MessageTranslator == null ? _msgTag : MessageTranslator.GetString(_msgTag);
      return translatedString;
    }

    public static string LNG3 = "ENG";
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="argMsgType">type of this message</param>
    /// <param name="argTag">message tag</param>
    public MessageDescriptor(MessageType argMsgType, string argTag)
    {
      MsgType = argMsgType;
      _msgTag = argTag;

      // Each descriptor gets a fresh identifier, so two with equal type and tag still differ.
      MsgGuid = Guid.NewGuid();
    }                                                                           

    /// <summary>
    /// Converts a message type string to a MessageType value.
    /// </summary>
    /// <param name="messageType">string representing the message type</param>
    /// <returns>MessageType derived from the string passed in</returns>
    public static MessageType MessageTypeFromString(string messageType)
    {
      // Matching ignores case and surrounding spaces, so " note " gives Note; any other text
      // throws ArgumentException, and null throws on ToUpper.
      string upperMessageType = messageType.ToUpper().Trim();

      if (upperMessageType == "WARNING")
      {
        return MessageType.Warning;
      }

      if (upperMessageType == "ERROR")
      {
        return MessageType.Error;
      }

      if (upperMessageType == "NOTE")
      {
        return MessageType.Note;
      }

      throw new ArgumentException(string.Format("Unknown value of '{0}' as message type. Allowed are 'ERROR', 'WARNING', 'NOTE'",
        messageType));
    }

    /// <summary>
    /// Gets or sets messageTranslator value.
    /// </summary>
    public ITextTranslator MessageTranslator
    {
      get { return _messageTranslator; }
      set
      {
        _messageTranslator = value;

        // fire event PropertyChanged
        var receiver = PropertyChanged;

        // The handler is copied to a local first, so an unsubscribe between the check and the call
        // cannot cause a null call; the event fires even when the same translator is assigned
        // again.
        if (receiver != null)
        {
          receiver(this, new EventArgs());
        }
      }                                                                           
    }

    #region IBasicMessageDescriptor Members

    public event EventHandler PropertyChanged;

    public string AssociationContext { get; set; }

    public string AssociationTag { get; set; }

    #endregion
  }

  /// <summary>
  /// A message translator for the builtin messages. As builtin translator only messages
  /// in English are possible.
  /// </summary>
  public class BuiltinInterfaceTranslator : ITextTranslator
  {
    public string GetString(string text)
    {
      // The button texts contain a {0} placeholder for a count.
      if (text == "btn_notes")
      {
        return "{0} Notes";
      }
      if (text == "btn_warnings")
      {
        return "{0} Warnings";
      }
      if (text == "btn_errors")
      {
        return "{0} Errors";
      }
      if (text == "col_description")
      {
        return "Description";
      }

      // Unknown keys come back unchanged.
      return text;
    }
  }
}
