/*
 * Represents a pressure stored as pascals in a single float, together with a display unit. The
 * psi, ksi and bar properties convert to and from that amount, Value reads and writes in the
 * current Unit, and the From factories set the unit and the amount together. TryParse reads text
 * such as "12.5 bar", while equality and the double conversion use pascals whatever the unit.
 */
using System;
using System.Windows.Forms;


namespace SYTAREX.UI
{
    public struct Pressure
    {
        /// <summary>
        /// This is the only stored amount and every unit view converts from it, so changing Unit
        /// never changes the pressure.
        /// </summary>
        private float _Pa;
        private PressureUnits _Unit;


        public Pressure(double Millimeters)
        {
            this._Pa = 101325;
            this._Unit = PressureUnits.Pa;
        }

        public static Pressure FromPA(float Pa)
        {
            return new Pressure() { Unit = PressureUnits.Pa, _Pa = Pa };
        }
        public static Pressure FromPSI(float psi)
        {
            // Unit and amount are stored separately, so the initializer order does not matter; psi
            // = 1 stores about 6894.76 Pa.
            return new Pressure() { Unit = PressureUnits.psi, psi = psi };
        }
        public static Pressure FromKSI(float ksi)
        {
            return new Pressure() { Unit = PressureUnits.ksi, ksi = ksi };
        }
        public static Pressure FromBar(float bar)
        {
            return new Pressure() { Unit = PressureUnits.bar, bar = bar };
        }
        public float Pa
        {
            get { return this._Pa; }
            set { this._Pa = value; }
        }
        public float psi
        {
            // 1 Pa is 0.000145038 psi, so 100000 Pa reads as about 14.5 psi.
            get { return this._Pa * 0.000145038f; }
            set { this._Pa = value / 0.000145038f; }
        }
        public float ksi
        {
            get { return this._Pa * 0.000000145038f; }
            set { this._Pa = value / 0.000000145038f; }
        }
        public float bar
        {
            // 1 bar is 100000 Pa.
            get { return (float)(this._Pa / 100000); }
            set { this._Pa = (float)(value * 100000); }
        }
        public float Value
        {
            get
            {
                // Pa and any other unit, including None, fall through to pascals.
                if (this._Unit == PressureUnits.psi) return psi;
                else if (this._Unit == PressureUnits.bar) return bar;
                else if (this._Unit == PressureUnits.ksi) return ksi;
                else return _Pa;
            }
            set
            {
                if (this._Unit == PressureUnits.psi) psi = value;
                else if (this._Unit == PressureUnits.bar) bar = value;
                else if (this._Unit == PressureUnits.ksi) ksi = value;
                else _Pa = value;
            }
        }
        public PressureUnits Unit
        {
            get { return this._Unit; }
            set { this._Unit = value; }
        }
        public string SmartFormat(UnitsSystems UnitSystem)
        {
            if (UnitSystem == UnitsSystems.Imperial)
            {
                // Shows at most two decimals with no space before the unit, so 100000 Pa gives
                // "14.5psi" for imperial and "100000Pa" for metric; any other system gives an
                // empty string.
                return string.Format("{0:0.##}psi", psi);
            }
            else if (UnitSystem == UnitsSystems.Metric)
            {
                return string.Format("{0:0.##}Pa", Pa);
            }
            else
            {
                return "";
            }
        }
        public string UnitCaption()
        {
            return UnitCaption(this._Unit);
        }

        public static string UnitCaption(PressureUnits Unit)
        {
            if (Unit == PressureUnits.Pa) return "Pa";
            else if (Unit == PressureUnits.psi) return "psi";
            else if (Unit == PressureUnits.ksi) return "ksi";
            else if (Unit == PressureUnits.bar) return "bar";
            else return "";
        }



        public static PressureUnits ParseUnit(string s, PressureUnits defaultUnit = PressureUnits.None)
        {

            PressureUnits result = PressureUnits.None;
            if (TryParseUnit(s, out result))
            {
                return result;
            }
            return defaultUnit;
        }

        public static bool TryParseUnit(string s, out PressureUnits result)
        {
            try
            {
                // Enum.Parse is case-sensitive, so "psi" matches but "PSI" does not; null or
                // unknown text lands in the catch and yields None.
                result = (PressureUnits)(Enum.Parse(typeof(PressureUnits), s));
                return true;
            }
            catch
            {
            }
            result = PressureUnits.None;
            return false;
        }

        public bool TryParse(string text)
        {
            var t = text.Trim();

            var unitText = "";
            if (string.IsNullOrEmpty(t))
            {
                return false;
            }

            var i = 0;

            float v;

            // The first character is always accepted, so a leading sign survives; the scan stops
            // at the first later character that is not a digit, '-' or '.'. For "12.5 bar" it
            // stops at index 4, which gives the number "12.5" and the unit text " bar".
            for (; i < t.Length; ++i)
            {
                var c = t[i];
                if ((i == 0 || c == '-' || c == '.' || char.IsDigit(c)) == false)
                {
                    break;
                }
            }
            if (i < t.Length)
            {
                unitText = t.Substring(i);
                t = t.Substring(0, i);
            }

            try
            {
                // float.TryParse uses the current culture's number format.
                if (!float.TryParse(t, out v))
                {
                    return false;
                }
            }
            catch
            {
                Console.WriteLine("Unable to parse text value: {0}, format: {1}", text, "");
                return false;
            }

            if (!string.IsNullOrEmpty(unitText))
            {
                unitText = unitText.Trim().ToLower();
                // A recognised unit sets the amount in that unit without changing Unit, so "2 bar"
                // stores 200000 Pa; missing or unknown unit text is read in the current Unit.
                if (unitText == "psi") psi = v;
                else if (unitText == "bar") bar = v;
                else if (unitText == "pa") Pa = v;
                else if (unitText == "ksi") ksi = v;
                else Value = v;
            }
            else
            {
                Value = v;
            }
            return true;
        }
        public static bool operator ==(Pressure a, Pressure b)
        {
            // Only pascals are compared, so FromBar(1) == FromPA(100000) is true.
            return a._Pa == b._Pa;
        }
        public static bool operator !=(Pressure a, Pressure b)
        {
            return !(b._Pa == a._Pa);
        }

        public static Pressure operator +(Pressure a, Pressure b)
        {
            return FromPA(a._Pa + b._Pa);
        }
        public static Pressure operator -(Pressure a, Pressure b)
        {
            return FromPA(a._Pa - b._Pa);
        }

        public static implicit operator double(Pressure value)
        {
            // Always returns pascals, whatever Unit says.
            return value._Pa;
        }
        public override bool Equals(object obj)
        {
            if (obj is Pressure)
            {
                return ((Pressure)obj)._Pa == this._Pa;
            }
            return false;
        }
    }
}
