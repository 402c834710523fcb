namespace DG.Resources
{
    using System;

    /// <summary>
    /// Flags enumeration of language configuration options, define by calling a logical-or of
    /// flags in the call to Strings.StringGet<br/>
    /// ie Strings.StringGet("messages_component", "DisplayTextBoxText", Ops.StripMnemonic | Ops.AddRequiredTab);
    /// </summary>
    [Flags]
    public enum Ops
    {
        None = 0,
        StripMnemonic = 1,
        AddRequiredTab = 2,
        StripMnemonicAddRequiredTab = 3,
        AddColon = 4,
        StripMnemonicAddColon = 5,
        AddDots = 8,
        StripMnemonicAddDots = 9,
        AddFootnote = 16,
        StripMnemonicAddFootnote = 17,
        AddFootnoteAddColon = 20,
        StripMnemonicAddFootnoteAddColon = 21,
        Question = 32,
        Exclamation = 64,
        /// <summary>
        /// Keeps hotkey markers when DisableDefaultMnemonics is on, but does not override
        /// StripMnemonic.
        /// </summary>
        ForceMnemonic = 128,
        /// <summary>Upper-cases the first letter of the text.</summary>
        Capitalize = 256,
        /// <summary>Gives the English plural of the text.</summary>
        Plural = 512,
        /// <summary>Returns the text as it is found, with none of the other changes.</summary>
        LeaveAlone = 1024,
        /// <summary>A missing key comes back as the plain key, without the brackets.</summary>
        IgnoreMissing = 2048
    }
}
