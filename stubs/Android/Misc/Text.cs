// Stand-in for Android.Text: input types, text watchers and their event arguments, spannables and Html.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Android.Runtime;
using Java.Lang;

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        Null = 0, ClassText = 1, ClassNumber = 2, ClassPhone = 3, ClassDatetime = 4, MaskClass = 15, MaskVariation = 4080,
        TextVariationNormal = 0, TextVariationUri = 16, TextVariationEmailAddress = 32, TextVariationEmailSubject = 48,
        TextVariationShortMessage = 64, TextVariationLongMessage = 80, TextVariationPersonName = 96, TextVariationPostalAddress = 112,
        TextVariationPassword = 128, TextVariationVisiblePassword = 144, TextVariationWebEditText = 160, TextVariationFilter = 176,
        TextVariationPhonetic = 192, TextVariationWebEmailAddress = 208, TextVariationWebPassword = 224,
        NumberVariationNormal = 0, NumberVariationPassword = 16, NumberFlagSigned = 4096, NumberFlagDecimal = 8192,
        TextFlagCapCharacters = 4096, TextFlagCapWords = 8192, TextFlagCapSentences = 16384, TextFlagAutoCorrect = 32768,
        TextFlagAutoComplete = 65536, TextFlagMultiLine = 131072, TextFlagImeMultiLine = 262144, TextFlagNoSuggestions = 524288,
        DatetimeVariationDate = 16, DatetimeVariationTime = 32,
    }

    public abstract class CharSequence : Java.Lang.Object, ICharSequence
    {
        protected abstract string Value { get; }
        public int Length() => Value.Length;
        public char CharAt(int index) => Value[index];
        public IEnumerator<char> GetEnumerator() => Value.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public override string ToString() => Value;
    }

    public interface ISpanned : ICharSequence
    {
    }

    public interface ISpannable : ISpanned
    {
    }

    public interface IEditable : ISpannable
    {
        void Clear();
        IEditable Append(string text);
    }

    public class SpannableString : CharSequence, ISpannable
    {
        readonly string text;
        /// <summary>
        /// Here a null source becomes empty text, whereas Android's SpannableString throws a
        /// NullPointerException.
        /// </summary>
        public SpannableString(string source) { text = source ?? ""; }
        protected override string Value => text;
    }

    public class SpannableStringBuilder : CharSequence, IEditable
    {
        readonly System.Text.StringBuilder text;
        /// <summary>
        /// Android's builder notifies the TextWatcher spans attached to it. Here each edit instead
        /// passes the whole new text to this one callback, if it is set.
        /// </summary>
        internal Action<string> Changed;
        public SpannableStringBuilder() : this("") { }
        /// <summary>
        /// Here a null text starts an empty builder, whereas Android's SpannableStringBuilder
        /// throws a NullPointerException.
        /// </summary>
        public SpannableStringBuilder(string text) { this.text = new System.Text.StringBuilder(text ?? ""); }
        protected override string Value => text.ToString();

        public void Clear()
        {
            text.Clear();
            Changed?.Invoke("");
        }

        public IEditable Append(string s)
        {
            text.Append(s);
            Changed?.Invoke(text.ToString());
            return this;
        }
    }

    public interface ITextWatcher : IJavaObject
    {
        void AfterTextChanged(IEditable s);
        void BeforeTextChanged(ICharSequence s, int start, int count, int after);
        void OnTextChanged(ICharSequence s, int start, int before, int count);
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after)
        {
            Text = text;
            Start = start;
            BeforeCount = before;
            AfterCount = after;
        }

        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }
        public IEditable Editable { get; }
    }

    public static class TextUtils
    {
        public static bool IsEmpty(string str) => string.IsNullOrEmpty(str);
    }

}
