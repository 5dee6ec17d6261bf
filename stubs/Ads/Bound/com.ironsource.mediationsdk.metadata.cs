// Stand-in for the Java side of the metadata classes bound in ComIronsourceMediationsdk (package com.ironsource.mediationsdk.metadata):
// a key/value/type triple, the value-type enum, and the checks and formatting of metadata keys and values.
using System;
using System.Globalization;
using System.Linq;
using Android.Runtime;

namespace com.ironsource.mediationsdk.metadata
{
    [Register ("com/ironsource/mediationsdk/metadata/MetaData")]
    public class MetaData
    {
        readonly string key, value;
        readonly MetaDataValueTypes valueType;

        public MetaData (string key, string value) : this (key, value, MetaDataValueTypes.META_DATA_VALUE_STRING) { }

        public MetaData (string key, string value, MetaDataValueTypes valueType)
        {
            this.key = key;
            this.value = value;
            this.valueType = valueType;
        }

        public string getMetaDataKey () => key;
        public string getMetaDataValue () => value;
        public MetaDataValueTypes getMetaDataValueType () => valueType;

        public override string ToString () => key + "=" + value + " (" + valueType + ")";

        [Register ("com/ironsource/mediationsdk/metadata/MetaData$MetaDataValueTypes")]
        public sealed class MetaDataValueTypes
        {
            public static readonly MetaDataValueTypes META_DATA_VALUE_STRING = new MetaDataValueTypes ("META_DATA_VALUE_STRING"),
                META_DATA_VALUE_BOOLEAN = new MetaDataValueTypes ("META_DATA_VALUE_BOOLEAN"), META_DATA_VALUE_INT = new MetaDataValueTypes ("META_DATA_VALUE_INT"),
                META_DATA_VALUE_LONG = new MetaDataValueTypes ("META_DATA_VALUE_LONG"), META_DATA_VALUE_DOUBLE = new MetaDataValueTypes ("META_DATA_VALUE_DOUBLE"),
                META_DATA_VALUE_FLOAT = new MetaDataValueTypes ("META_DATA_VALUE_FLOAT");
            static readonly MetaDataValueTypes [] all = { META_DATA_VALUE_STRING, META_DATA_VALUE_BOOLEAN, META_DATA_VALUE_INT, META_DATA_VALUE_LONG, META_DATA_VALUE_DOUBLE, META_DATA_VALUE_FLOAT };
            readonly string name;

            MetaDataValueTypes (string name) { this.name = name; }

            public static MetaDataValueTypes valueOf (string name) =>
                all.FirstOrDefault (t => t.name == name) ?? throw new ArgumentException ("No enum constant com.ironsource.mediationsdk.metadata.MetaData.MetaDataValueTypes." + name);

            public static object [] values () => all.ToArray<object> ();

            public override string ToString () => name;
        }
    }

    [Register ("com/ironsource/mediationsdk/metadata/MetaDataConstants")]
    public class MetaDataConstants
    {
        public const string META_DATA_CCPA_KEY = "do_not_sell";
        public const string META_DATA_TRUE_VALUE = "true";
        public const string META_DATA_FALSE_VALUE = "false";
    }

    /// <summary>A key or value is valid when it is not empty; the validity checks answer "" when valid, else the
    /// reason. The CCPA key takes a boolean value, "true" or "false".</summary>
    [Register ("com/ironsource/mediationsdk/metadata/MetaDataUtils")]
    public class MetaDataUtils
    {
        public static string checkMetaDataKeyValidity (string key) => string.IsNullOrEmpty (key) ? "the key is empty" : "";

        public static string checkMetaDataValueValidity (string value) => string.IsNullOrEmpty (value) ? "the value is empty" : "";

        public static bool isKnownKey (string key) => key?.Trim ().ToLowerInvariant () == MetaDataConstants.META_DATA_CCPA_KEY;

        public static MetaData.MetaDataValueTypes getValueTypeForKey (string key) =>
            isKnownKey (key) ? MetaData.MetaDataValueTypes.META_DATA_VALUE_BOOLEAN : MetaData.MetaDataValueTypes.META_DATA_VALUE_STRING;

        public static bool getCCPABooleanValue (string value) => Boolean (value) == true;

        public static bool isValidCCPAMetaData (string key, string value) => isKnownKey (key) && Boolean (value) != null;

        /// <summary>The boolean a value spells, or null when it is neither "true" nor "false".</summary>
        static bool? Boolean (string value) =>
            value?.Trim ().ToLowerInvariant () switch { MetaDataConstants.META_DATA_TRUE_VALUE => true, MetaDataConstants.META_DATA_FALSE_VALUE => false, _ => null };

        /// <summary>The value in the canonical text of its type, or null when it is not of that type.</summary>
        public static string formatValueForType (string value, MetaData.MetaDataValueTypes valueType)
        {
            var v = value?.Trim ();
            var c = CultureInfo.InvariantCulture;
            if (valueType == MetaData.MetaDataValueTypes.META_DATA_VALUE_BOOLEAN)
                return Boolean (v) is bool b ? (b ? MetaDataConstants.META_DATA_TRUE_VALUE : MetaDataConstants.META_DATA_FALSE_VALUE) : null;
            if (valueType == MetaData.MetaDataValueTypes.META_DATA_VALUE_INT)
                return int.TryParse (v, NumberStyles.Integer, c, out var i) ? i.ToString (c) : null;
            if (valueType == MetaData.MetaDataValueTypes.META_DATA_VALUE_LONG)
                return long.TryParse (v, NumberStyles.Integer, c, out var l) ? l.ToString (c) : null;
            if (valueType == MetaData.MetaDataValueTypes.META_DATA_VALUE_DOUBLE)
                return double.TryParse (v, NumberStyles.Float, c, out var d) ? d.ToString (c) : null;
            if (valueType == MetaData.MetaDataValueTypes.META_DATA_VALUE_FLOAT)
                return float.TryParse (v, NumberStyles.Float, c, out var f) ? f.ToString (c) : null;
            return value;
        }

        /// <summary>A checked key (trimmed, lower case) with its value formatted for the key's type; null when either is not valid.</summary>
        public static MetaData formatMetaData (string key, string value)
        {
            key = key?.Trim ().ToLowerInvariant ();
            if (checkMetaDataKeyValidity (key) != "" || checkMetaDataValueValidity (value) != "")
                return null;
            var type = getValueTypeForKey (key);
            var formatted = formatValueForType (value, type);
            return formatted == null ? null : new MetaData (key, formatted, type);
        }
    }
}
