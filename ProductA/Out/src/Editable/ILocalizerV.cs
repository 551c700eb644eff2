/*
 * Declares one operation that turns a given string into another string.
 */
using System;

namespace Out.Editable {
    public interface ILocalizerV {
        String Decode(String value);
    }
}
