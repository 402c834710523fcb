/*
 * Value wrappers for int, double, decimal, bool, string and DateTime, plus eaCodeType, which pairs
 * an Int_ex ID with a String_ex code. Implicit conversions run both ways. Converting a raw value
 * in marks the wrapper Valid, while converting out returns only Value and drops Valid, so a
 * default wrapper converts out to 0, false, DateTime.MinValue or an empty string. Because these
 * are structs, assigning or passing one copies it, and setValue on a copy leaves the original
 * untouched.
 */
using System;

namespace SolmeNo.PIPTypes {
    // The PIP value types: a value and a Valid flag telling whether it was supplied.
    // Structs, so an unset field reads as its default value with Valid false.
    public struct Int_ex {
        public int Value;
        public bool Valid;
        /// <summary>
        /// Both setValue and the implicit conversion from int, which calls it, set Valid; assigning
        /// Value directly does not, so x.Value = 5 on a default Int_ex leaves Valid false.
        /// </summary>
        public void setValue(int value) { Value = value; Valid = true; }
        public static implicit operator Int_ex(int value) { Int_ex r = new Int_ex(); r.setValue(value); return r; }
        public static implicit operator int(Int_ex value) { return value.Value; }
    }

    public struct Double_ex {
        public double Value;
        public bool Valid;
        public void setValue(double value) { Value = value; Valid = true; }
        public static implicit operator Double_ex(double value) { Double_ex r = new Double_ex(); r.setValue(value); return r; }
        public static implicit operator double(Double_ex value) { return value.Value; }
    }

    public struct Decimal_ex {
        public decimal Value;
        public bool Valid;
        public void setValue(decimal value) { Value = value; Valid = true; }
        public static implicit operator Decimal_ex(decimal value) { Decimal_ex r = new Decimal_ex(); r.setValue(value); return r; }
        public static implicit operator decimal(Decimal_ex value) { return value.Value; }
    }

    public struct Bool_ex {
        public bool Value;
        public bool Valid;
        public void setValue(bool value) { Value = value; Valid = true; }
        public static implicit operator Bool_ex(bool value) { Bool_ex r = new Bool_ex(); r.setValue(value); return r; }
        public static implicit operator bool(Bool_ex value) { return value.Value; }
    }

    public struct String_ex {
        private string _value;
        // An unset string reads as empty, as callers test Value.Length.
        public string Value { get { return _value ?? ""; } set { _value = value; } }
        public bool Valid;
        /// <summary>
        /// Passing null marks the wrapper Valid while Value still reads empty, so Valid with an
        /// empty Value can come from either an empty or a null input.
        /// </summary>
        public void setValue(string value) { Value = value; Valid = true; }
        public static implicit operator String_ex(string value) { String_ex r = new String_ex(); r.setValue(value); return r; }
        public static implicit operator string(String_ex value) { return value.Value; }
    }

    public struct DateTime_ex {
        public DateTime Value;
        public bool Valid;
        public void setValue(DateTime value) { Value = value; Valid = true; }
        /// <summary>
        /// When this date is not Valid, ValueAsString yields an unset String_ex; otherwise it holds
        /// the date formatted by ToString() under the current culture.
        /// </summary>
        public String_ex ValueAsString { get { String_ex r = new String_ex(); if (Valid) r.setValue(Value.ToString()); return r; } }
        public static implicit operator DateTime_ex(DateTime value) { DateTime_ex r = new DateTime_ex(); r.setValue(value); return r; }
        public static implicit operator DateTime(DateTime_ex value) { return value.Value; }
    }

    // An ERP record named by its ID, its code, or both.
    public struct eaCodeType {
        public Int_ex ID;
        public String_ex Code;
        /// <summary>
        /// Valid is true when either part is set, so an ID alone or a code alone is enough;
        /// clearValue resets both parts to their defaults, which turns Valid false.
        /// </summary>
        public bool Valid { get { return ID.Valid || Code.Valid; } }
        public void clearValue() { ID = new Int_ex(); Code = new String_ex(); }
    }
}
