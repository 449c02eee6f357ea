/*
 * Three small converters each hold a raw string and compute an int on every read of IntValue. Any
 * exception inside a getter, including one from a null StringValue, is caught and yields 0. A
 * blank or bad entry therefore reads the same as a real zero.
 */
using System;
using System.Web;

namespace CylaTec.Model
{
    public class GetIntFromString
    {
         private string pStringValue;

        public string StringValue
        {
            get { return pStringValue; }
            set { pStringValue = value; }
        }

        public int IntValue
        {
            get {
                // The value is trimmed first, so " 42 " gives 42. Input such as "4.5", "abc", or a
                // number past the Int32 range throws and comes back as 0.
                try { return Convert.ToInt32(StringValue.Trim()); }
                catch (Exception) { return 0; }
            }
        }
    }

    public class GetIntFromStringGir
    {
        private string pStringValue;

        public string StringValue
        {
            get { return pStringValue; }
            set { pStringValue = value; }
        }

        public int IntValue
        {
            get
            {
                try
                {
                    // Matching ignores case after trimming, so "Y" and " y " give 1, while "yes"
                    // or "n" give 0.
                    if (StringValue.Trim().ToLower() == "y")
                    { return 1; }
                    else
                    { return 0; }
                }
                catch (Exception) { return 0; }
            }
        }
    }

    public class GetIntFromStringTeeShot
    {
        private string pStringValue;

        public string StringValue
        {
            get { return pStringValue; }
            set { pStringValue = value; }
        }

        public int IntValue
        {
            get
            {
                try
                {
                    // Only the word hit, in any case and after trimming, gives 1. "hits" and
                    // "miss" give 0.
                    if (StringValue.Trim().ToLower() == "hit")
                    { return 1; }
                    else
                    { return 0; }
                }
                catch (Exception) { return 0; }
            }
        }
    }
}
