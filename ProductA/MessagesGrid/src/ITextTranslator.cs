/*
 * Declares a translator that maps a given text to another string.
 */
using System;
using MessagesGrid;

namespace MessagesGrid {
    public interface ITextTranslator {
        String GetString(String text);
    }
}
