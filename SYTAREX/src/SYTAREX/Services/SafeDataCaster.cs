/*
 * Converts loosely typed values into strings, numbers, booleans, colours and dates, and returns a
 * fallback instead of throwing; these are typically data row cells that may be null or DBNull.
 * Each converter first maps null or DBNull to its default. It then returns values that already
 * have the target type directly, and otherwise parses the value's text inside a try block. The
 * colour helpers pack and unpack ARGB integers and integers with red in the low byte. The date
 * helpers map dates to yyyyMMdd integers and compare values by their formatted text.
 */
using System;
using System.Drawing;


namespace SYTAREX.Services
{
     public static class SafeDataCaster
     {
          /// <summary>
          /// Returns null for a column the table lacks, so the result can go straight into the
          /// converters, which map it to their default.
          /// </summary>
          public static object GetColumnValue(System.Data.DataRow dr, string Col)
          {
               if(!dr.Table.Columns.Contains(Col)) return null;
               return dr[Col];
          }
          public static object GetColumnValue(System.Data.DataRowView dr, string Col)
          {
               if(!dr.DataView.Table.Columns.Contains(Col)) return null;
               return dr[Col];
          }


     public static string ToString(object Value, string Default = "" )
     {
          if(Value is DBNull || Value == null) return Default;
          // Avoid exception on last minute DBNull.Value http://go.microsoft.com/fwlink/p/?linkid=47215
          try
          {
          return Value.ToString().Trim();
          }
          catch{}

          return Default;
     }


     public static float ToFloat(object Value, float Default = 0 )
     {
          if(Value == null || Value is DBNull) return Default;
          if(Value is float) return (float)Value;
          try
          {
               // An empty string returns the default without parsing, and any other text that
               // float.Parse rejects ends in the default too.
               if((Value as string) == "") return Default;
               return float.Parse(Value.ToString());
          }
          catch{}

          return Default;
     }


     public static decimal ToDecimal(object Value, decimal Default = 0 )
     {
          if(Value == null || Value is DBNull) return Default;
          if(Value is Decimal) return (Decimal)Value;
          try
          {
               if((Value as string) == "") return Default;
               return Decimal.Parse(Value.ToString());
          }
          catch{}

          return Default;
     }



     public static long ToLong(object Value, long Default = 0 )
     {
          if(Value == null || Value is DBNull) return Default;
          // Only long and Int16 are cast directly. A boxed int such as 42 goes through its text
          // and becomes 42 through long.Parse.
          if(Value is long) return (long)Value;
          if(Value is Int16) return (long)(Int16)Value;

          try
          {
               if((Value as string) == "") return Default;
               return long.Parse(Value.ToString());
          }
          catch{}
          return Default;
     }


     public static int ToInt(object Value, int Default = 0 )
     {
          if(Value == null || Value is DBNull) return Default;
          if(Value is int) return (int)Value;
          if(Value is Int16) return (int)(Int16)Value;
          if(Value is Int32) return (Int32)Value;
          if(Value is Int64) return (int)(Int64)Value;
          if(Value is long) return (int)(long)Value;
          if(Value.ToString().Length == 0 ) return Default;
          try
          {
               if((Value as string) == "") return Default;
               return int.Parse(Value.ToString());
          }
          catch{}

          return Default;
     }

     /// <summary>
     /// Recognises only signed 16-, 32- and 64-bit integers. Byte, unsigned and decimal values fail
     /// this test, so the colour and date converters ignore them.
     /// </summary>
     public static bool IsInt(object Value)
     {
          if(Value is int) return true;
          if(Value is Int16) return true;
          if(Value is Int32) return true;
          if(Value is Int64) return true;
          if(Value is long) return true;
          return false;
     }
     public static bool IsInt(Type Value)
     {
          if(Value == typeof(int)) return true;
          if(Value == typeof(Int16)) return true;
          if(Value == typeof(Int32)) return true;
          if(Value == typeof(Int64)) return true;
          if(Value == typeof(long)) return true;
          return false;
     }
     public static double ToDouble(object Value, double Default = 0 )
     {
          if(Value == null || Value is DBNull) return Default;
          if(Value is double || Value is Double) return (double)Value;
          try
          {
               if((Value as string) == "") return Default;
               return double.Parse(Value.ToString());
          }
          catch{}

          return Default;
     }

     public static bool ToBool(object Value, bool Default=false)
     {
          if(Value == null || Value is DBNull) return Default;
          if(Value is bool || Value is Boolean) return (bool)Value;
          // Numeric flags are true only when positive, so 0 and -1 both give false.
          if(Value is long) return ((long)Value) > 0;
          if(Value is int) return ((int)Value) > 0;
          string sx = Value.ToString().Trim();
          if(sx.Length == 0) return Default;
          try
          {
               // Only the first character is tested, so "1", "10" and "1abc" give true and "0.5"
               // gives false. Any other text must read "true" or "false", in any letter case, for
               // bool.Parse.
               if(sx[0]=='0') return false;
               if(sx[0]=='1') return true;
               return bool.Parse(Value.ToString());
          }
          catch{}

          // A failed parse returns false whatever Default is.
          return false;
     }

     public static Color ToColor(object Value)
     {
          if(Value == null || Value is DBNull) return Color.Empty;
          if(Value is Color) return (Color) Value;
          // Integers go through UIntToColor(int), which keeps only the low 24 bits and always
          // gives an opaque colour: 0x123456 gives R 0x12, G 0x34, B 0x56.
          if(IsInt(Value)) return UIntToColor(ToInt(Value));
          return Color.Empty;
     }


     /// <summary>
     /// Unlike the one-argument overload, null and DBNull reach the final return here and yield
     /// Default.
     /// </summary>
     public static Color ToColor(object Value, Color Default)
     {
          if(Value is Color) return (Color) Value;
          if(IsInt(Value)) return UIntToColor(ToInt(Value));
          return Default;
     }
     

     /// <summary>
     /// Reads the red-low-byte layout, the reverse of ColorToVBInt: 0x563412 gives R 0x12, G 0x34,
     /// B 0x56.
     /// </summary>
     public static Color ToColorVB(object Value)
     {
          if(IsInt(Value))
          {
            int iTemp = ToInt(Value);
            byte r = (byte)iTemp;				    // red is the LSB for COLORREF
            byte g = (byte)(iTemp >> 8);
            byte b = (byte)(iTemp >> 16);
            return Color.FromArgb(r, g, b);
          }
          return Color.Empty;
     }

     public static Date ToDate(object Value)
     {
          return (Date)ToDateTime(Value);
     }

     public static DateTime ToDateTime(object Value)
     {
          // Integers are read as yyyyMMdd numbers. Anything else, including null and date text,
          // gives DateTime.MinValue.
          if(Value is DateTime) return (DateTime)Value;
          if(IsInt(Value)) return DateFromValue(ToInt(Value));
          return DateTime.MinValue;

     }
     
     // DataGridView sorting works best on integer only; Date <> integer helper routines
     public static int DateToValue(DateTime value)
     {
         // The eight-digit number sorts in the same order as the dates it encodes.
         return int.Parse( value.ToString("yyyyMMdd"));
     }
     public static DateTime DateFromValue(int value)
     {
        // Zeros are appended so that slicing always has eight characters. A value with fewer than
        // eight digits therefore gets a zero month or day, and the DateTime constructor rejects
        // that with an exception.
        string sx = value+"00000000";
        int iYear = int.Parse(sx.Substring(0,4));
        int iMonth = int.Parse(sx.Substring(4,2));
        int iDay = int.Parse(sx.Substring(6,2));
        return new DateTime(iYear, iMonth, iDay); // Need full date for formatting
     }     
 


     //==== COLOR support
     public static uint ColorToUInt(Color color)
     {
          // Packs alpha, red, green and blue from the high byte down: A 0xFF, R 0x12, G 0x34, B
          // 0x56 gives 0xFF123456.
          return (uint)((color.A << 24) | (color.R << 16) | (color.G << 8) | color.B);
     }


     public static int ColorToVBInt(Color color)
     {
          return color.R | (color.G << 8) | (color.B << 16);
     }     
     
     public static Color UIntToColor(uint color)
     {
          byte a = (byte)(color >> 24);
          byte r = (byte)(color >> 16);
          byte g = (byte)(color >> 8);
          byte b = (byte)(color >> 0);
          return Color.FromArgb(a, r, g, b);
     }

     public static Color UIntToColor(int color)
     {
          byte r = (byte)(color >> 16);
          byte g = (byte)(color >> 8);
          byte b = (byte)(color >> 0);
          return Color.FromArgb(r, g, b);
     }



     //------------- Date comparisons
     
     public static bool DateTimeSame(object Date1, object Date2)
     {
          string A = "";
          string B = "";
          
          // Null or DBNull leaves the text empty, so two missing values compare equal but a
          // missing and a present one do not. The comparison stops at whole seconds.
          if( (Date1!=null) && (Date1!=System.DBNull.Value) )
          {
               DateTime dt1 = SafeDataCaster.ToDateTime(Date1);
               A = dt1.ToString("yyyyMMddHHmmss");
          }
          if( (Date2!=null) && (Date2!=System.DBNull.Value) )
          {
               B = SafeDataCaster.ToDateTime(Date2).ToString("yyyyMMddHHmmss");
          }

          return String.Compare(A, B) == 0;
     }
     /// <summary>
     /// Works like DateTimeSame but compares only the yyyyMMdd text of the converted values.
     /// </summary>
     public static bool DateSame(object Date1, object Date2)
     {
          string A = "";
          string B = "";
          
          if( (Date1!=null) && (Date1!=System.DBNull.Value) )
          {
               Date dt1 = SafeDataCaster.ToDate(Date1);
               A = dt1.ToString("yyyyMMdd");
          }
          if( (Date2!=null) && (Date2!=System.DBNull.Value) )
          {
               B = SafeDataCaster.ToDate(Date2).ToString("yyyyMMdd");
          }

          return String.Compare(A, B) == 0;
     }

}
}
