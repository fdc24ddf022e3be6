/*
 * Holds the point data that the processors fit, along with thin processor classes that each pick
 * one processor type. ProcessorDataList.LoadData turns each unfiltered DataTable row into a
 * ProcessorDataItem, reading the amplitude and one chosen size pair. BinData and LawnData then
 * rewrite Amplitude, Y or X in place, while UCAmplitude and UCY keep the loaded values. Clone
 * copies the list item by item, so a transform can run on the copy without touching the loaded
 * data. Processor carries a ProcessorDataList and virtual entry points that a subclass supplies.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SYTAREX.Services;

namespace ZALLELIO.Processors
{
    /// <summary>
    /// Each of these five classes only passes its own ProcessorTypes value to the ProcessorWrapper
    /// base constructor and adds no members.
    /// </summary>
    public class PLogit : ProcessorWrapper
    {
        public PLogit() : 
            base(ProcessorTypes.Logit)
        {
        }
    }

    public class PProbit : ProcessorWrapper
    {
        public PProbit() : 
            base(ProcessorTypes.Probit)
        {
        }
    }

    public class PLogLog : ProcessorWrapper
    {
        public PLogLog() : 
            base(ProcessorTypes.LogLog)
        {
        }
    }

    public class PCLogLog : ProcessorWrapper
    {
        public PCLogLog() : 
            base(ProcessorTypes.CLogLog)
        {
        }
    }

    public class PAhatvsA : ProcessorWrapper
    {
        public PAhatvsA() : 
            base(ProcessorTypes.AhatVsA)
        {
        }
    }

    /// <summary>
    /// Every virtual member throws NotImplementedException here, so a caller must use a subclass
    /// that overrides the member it calls. ProcessorData starts as an empty list.
    /// </summary>
    public class Processor : ISTATUSProcessor
    {
        public ProcessorDataList ProcessorData = new ProcessorDataList();
        public virtual void ExecuteCalculation()
        {
            throw new NotImplementedException();
        }
        public virtual void GenerateReport(ReportBuilder reportBuilder)
        {
            throw new NotImplementedException();
        }
        public virtual void ExportToCSV(string FileName)
        {
            throw new NotImplementedException();
        }
        public virtual void DoExecuteCalculation(double Threshold)
        {
            throw new NotImplementedException();
        }
        public virtual ProcessorResults DoExecuteCalculation2(double Threshold)
        {
            throw new NotImplementedException();
        }
    }

    public class ProcessorDataItem
    {
        /// <summary>
        /// Used only by Clone, which then fills every field through CopyTo.
        /// </summary>
        private ProcessorDataItem()
        {
        }

        /// <summary>
        /// Builds a point straight from coordinates: x sets X and ActualSize, and y sets Y, UCY,
        /// Amplitude and UCAmplitude. InspectionSize, Noise and the height, length and depth fields
        /// stay 0.
        /// </summary>
        public ProcessorDataItem(double x, double y)
        {
            Id = "";
            X = x;
            ActualSize = x;
            Y = y;
            UCY = y;
            Amplitude = y;
            UCAmplitude = y;
        }

        public ProcessorDataItem(DataRow dr, DataTypes dataType)
        {
            // All of Amplitude, UCAmplitude, Y and UCY start from the same "Amplitude" column, or
            // in the Hit/Miss measure from the Hit column as 1 or 0; the UC fields keep that value
            // after BinData or LawnData change Y and Amplitude.
            float amplitude = Model.Method == Methods.HitMiss ? (dr.GetBool("Hit", false) ? 1f : 0f) : dr.GetFloat("Amplitude", 0.0f);
            Id = dr.GetString("IndicationID", "");
            Amplitude = amplitude;
            UCAmplitude = amplitude;
            Noise = dr.GetFloat("Noise", 0.0f);
            Y = amplitude;
            UCY = amplitude;
            InspectionHeight = dr.GetFloat("AUTHeight", 0.0f);
            InspectionLength = dr.GetFloat("AUTLength", 0.0f);
            InspectionDepth = dr.GetFloat("AUTDepth", 0.0f);
            ActualHeight = dr.GetFloat("DTHeight", 0.0f);
            ActualLength = dr.GetFloat("DTLength", 0.0f);
            ActualDepth = dr.GetFloat("DTDepth", 0.0f);
            // Only the three Actual* data types pick a size pair; for ActualLength, InspectionSize
            // takes AUTLength and ActualSize takes DTLength. Any other value leaves both sizes at
            // 0, so X ends as 0.
            switch (dataType)
            {
                case DataTypes.ActualHeight:
                    InspectionSize = InspectionHeight;
                    ActualSize = ActualHeight;
                    break;
                case DataTypes.ActualLength:
                    InspectionSize = InspectionLength;
                    ActualSize = ActualLength;
                    break;
                case DataTypes.ActualDepth:
                    InspectionSize = InspectionDepth;
                    ActualSize = ActualDepth;
                    break;
            }
            // X is the field LawnData may later replace by its logarithm, while ActualSize keeps
            // the untransformed size.
            X = ActualSize;
        }

        /// <summary>
        /// UCAmplitude, UCY and Id are copied along with the other fields, so a clone keeps the
        /// untransformed values.
        /// </summary>
        protected virtual void CopyTo(ProcessorDataItem item)
        {
            item.Id = Id;
            item.UCAmplitude = UCAmplitude;
            item.UCY = UCY;
            item.Amplitude = Amplitude;
            item.Noise = Noise;
            item.X = X;
            item.Y = Y;
            item.InspectionSize = InspectionSize;
            item.ActualSize = ActualSize;
            item.ActualHeight = ActualHeight;
            item.ActualLength = ActualLength;
            item.ActualDepth = ActualDepth;
            item.InspectionHeight = InspectionHeight;
            item.InspectionLength = InspectionLength;
            item.InspectionDepth = InspectionDepth;
        }

        /// <summary>
        /// Virtual so a derived item can return its own type; the base version copies every field
        /// through CopyTo into a new instance.
        /// </summary>
        public virtual ProcessorDataItem Clone()
        {
            ProcessorDataItem item = new ProcessorDataItem();
            this.CopyTo(item);
            return item;
        }

        public string Id;

        public double Amplitude;

        public double Noise;

        public double X;

        public double Y;

        public double InspectionSize;

        public double ActualSize;

        public double UCAmplitude;

        public double UCY;

        public double ActualHeight;

        public double ActualLength;

        public double ActualDepth;

        public double InspectionHeight;

        public double InspectionLength;

        public double InspectionDepth;
    }

    public class ProcessorDataList : List<ProcessorDataItem>
    {
        public virtual void LoadData(DataTable table, DataTypes dataType)
        {
            // Clearing first makes a reload replace the list, and a null table therefore leaves it
            // empty.
            this.Clear();
            if (table == null)
            {
                return;
            }
            foreach (DataRow row in table.Rows)
            {
                // Rows marked Filtered are skipped; false is the default passed for that column.
                if (!row.GetBool("Filtered", false))
                {
                    this.Add(new ProcessorDataItem(row, dataType));
                }
            }
        }

        /// <summary>
        /// Amplitude and Y are binned as two separate series with the same NumBins. UCAmplitude and
        /// UCY are left as loaded, so the unbinned values stay available.
        /// </summary>
        public void BinData(int NumBins)
        {
            List<double> list = new List<double>();
            List<double> list2 = new List<double>();
            using (List<ProcessorDataItem>.Enumerator enumerator = GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ProcessorDataItem current = enumerator.Current;
                    list.Add(current.Amplitude);
                    list2.Add(current.Y);
                }
            }
            double[] array = ESstatsmath.binning(list.ToArray(), NumBins);
            double[] array2 = ESstatsmath.binning(list2.ToArray(), NumBins);
            // Results are written back by position, so the i-th binned value goes to the i-th
            // item, and each returned array is read at indexes 0 through Count - 1.
            int index = 0;
            foreach (ProcessorDataItem item in this)
            {
                item.Amplitude = array[index];
                item.Y = array2[index];
                index++;
            }
        }

        /// <summary>
        /// Only LawnA, which logs X, and LawnAhat, which logs Y, change anything; other values
        /// leave the list as is. Math.Log gives negative infinity for 0 and NaN for a negative
        /// value, and a second call logs the already logged values again.
        /// </summary>
        public void LawnData(LawnTypes Method)
        {
            using (List<ProcessorDataItem>.Enumerator enumerator = GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ProcessorDataItem current = enumerator.Current;

                    if (Method == LawnTypes.LawnA)
                    {
                        current.X = Math.Log(current.X);
                    }
                    else if (Method == LawnTypes.LawnAhat)
                    {
                        current.Y = Math.Log(current.Y);
                    }
                }
            }
        }

        /// <summary>
        /// Each element is cloned, so a later BinData or LawnData on the copy leaves this list's
        /// items unchanged.
        /// </summary>
        public ProcessorDataList Clone()
        {
            ProcessorDataList list = new ProcessorDataList();
            using (List<ProcessorDataItem>.Enumerator enumerator = this.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ProcessorDataItem current = enumerator.Current;
                    list.Add(current.Clone());
                }
            }
            return list;
        }

        /// <summary>
        /// Checks every item rather than stopping at the first, so the report names each zero size.
        /// The row number is the 1-based position in this list, which skips filtered rows, so the
        /// third kept item is reported as Row 3 even if an earlier table row was filtered.
        /// </summary>
        public bool IsDataValid(ReportBuilder html)
        {
            bool flag = true;
            int num = 0;
            using (List<ProcessorDataItem>.Enumerator enumerator = GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ProcessorDataItem current = enumerator.Current;
                    num++;
                    if (current.ActualSize == 0.0)
                    {
                        html.P("", "Row {0} cannot have a size of 0", new object[]
                        {
                            num
                        });
                        flag = false;
                    }
                }
            }
            return flag;
        }
    }

    public class ROCdata
    {
        /// <summary>
        /// Only Threshold is set here; PODs starts empty, and a50, a90 and amodel stay 0 until
        /// assigned.
        /// </summary>
        public ROCdata(double Threshold)
        {
            this.Threshold = Threshold;
        }

        public List<double> PODs = new List<double>();

        public double Threshold;

        public double a50;

        public double a90;

        public double amodel;
    }
}
