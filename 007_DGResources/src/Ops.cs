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
        ForceMnemonic = 128
    }
}
