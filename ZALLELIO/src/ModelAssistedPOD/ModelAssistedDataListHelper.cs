/*
 * Runs a model-assisted simulation over measured data and reports on the result. Run stores the
 * table, data type, processor factory and progress callback in fields, then DoRun groups the
 * loaded points by X, fits quadratic curves through each group's mean minus and plus one standard
 * deviation, and builds a distribution at evenly spaced model Xs. A parallel loop then draws
 * synthetic data sets from those distributions, hands each to a fresh processor, keeps the
 * converged results and picks the lowest-AIC data set as the best model. GenerateReport and
 * GenerateReport2 read _lastResults afterwards, so they need a run that got past DoRun's
 * distribution checks.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using MathNet.Numerics;
using MathNet.Numerics.Distributions;

using MoreLinq;

using ZALLELIO.Processors;
using System.Windows.Forms;

namespace ZALLELIO.ModelAssistedPOD
{
    public class ModelAssistedDataListHelper
    {
        /// <summary>
        /// Highest whole percentage passed on so far by HandleProgress; only a larger value is
        /// forwarded.
        /// </summary>
        private int lastpct;

        private DataTable _table;
        private DataTypes _dataType;
        private Func<Processor> _newProcessor;
        private Action<int> _updateProgress;
        /// <summary>
        /// DoRun replaces this at its start, before any work, so LastResults shows the current run
        /// even when it returns early before Completed is set.
        /// </summary>
        private ModelAssistedResults _lastResults = new ModelAssistedResults();

        public ModelAssistedResults LastResults { get { return _lastResults; } }

        /// <summary>
        /// Truncates a fraction to a whole percent (0.257 becomes 25) and calls the callback only
        /// when it exceeds the last forwarded value. The lock makes the compare-and-update atomic
        /// for parallel callers, while the callback itself runs outside the lock.
        /// </summary>
        private void HandleProgress(double pct)
        {
            bool changed = false;
            int ipct;
            lock (this)
            {
                ipct = (int)(pct * 100);
                if (ipct > lastpct)
                {
                    changed = true;
                    lastpct = ipct;
                }
            }
            if (changed)
                _updateProgress.Invoke(ipct);
        }

        /// <summary>
        /// DoRun reads these fields, so they are set first. The call returns only when DoRun does,
        /// because Parallel.For blocks until its loop ends.
        /// </summary>
        public void Run(DataTable table, DataTypes dataType, Func<Processor> newProcessor, Action<int> updateProgress)
        {
            _table = table;
            _dataType = dataType;
            _newProcessor = newProcessor;
            _updateProgress = updateProgress;
            DoRun();
        }

        /// <summary>
        /// Rebuilds Model.DataMAPOD with one row per measured group, in ascending X order.
        /// </summary>
        private void PopulateMAPODTable(ModelAssistedValues mav)
        {
            Model.DataMAPOD.Clear();
            foreach (var group in mav.OrderedGroups)
            {
                // R² of each candidate distribution against the group's Ys, in the order uniform,
                // normal, log-normal, Weibull.
                var ru = DistributionOptions.CalculateR2(group.Distributions[DistributionOptions.Distribution.Uniform], group.Ys);
                var rn = DistributionOptions.CalculateR2(group.Distributions[DistributionOptions.Distribution.Normal], group.Ys);
                var r2 = DistributionOptions.CalculateR2(group.Distributions[DistributionOptions.Distribution.LogNormal], group.Ys);
                var rw = DistributionOptions.CalculateR2(group.Distributions[DistributionOptions.Distribution.Weibull], group.Ys);
                
                  
                // Values must line up with the DataMAPOD columns: a new Guid, X, point count, the
                // sorted Ys as two-decimal text, then the four R² values. For example, Ys 2.5 and
                // 1 give "1.00, 2.50".
                Model.DataMAPOD.Rows.Add(new object[]
                {
                    Guid.NewGuid(),
                    group.X,
                    group.Ys.Count(),
                    String.Join(", ", group.Ys.OrderBy(y => y).Select(y => y.ToString("0.00"))),
                    ru,
                    rn,
                    r2,
                    rw
                

                });
            }
        }

      
        private void DoRun()
        {
           
            ModelAssistedValues mav = new ModelAssistedValues();
            ModelAssistedResults results = new ModelAssistedResults();
            results.ModelAssisted = mav;
            results.DataList = new ProcessorDataList();
            results.ModelResults = new List<ProcessorResults>();
            _lastResults = results;
            var chosenDistribution = Model.ModelAssistedDistribution;

            Action<double> updateAction = (pct) =>
                {
                    return;
                };

            // Points are grouped by the string form of X, so Xs that print alike fall into one
            // key.
            Func<ProcessorDataItem, string> newKeyFunction = (item) =>
                {
                    return item.X.ToString();
                };
         
          
            mav.DataGroups = new Dictionary<string, MAPODDataItem>();
            mav.SourceDataList = new ProcessorDataList();
            mav.SourceDataList.LoadData(_table, _dataType);
           
            foreach(var item in mav.SourceDataList)
            {
                var key = newKeyFunction(item);
                
                // A key seen before must carry the same numeric X as its group's first item. Two
                // different doubles that print alike throw instead of merging.
                if (!mav.DataGroups.ContainsKey(key))
                {
                    
                    mav.DataGroups[key] = new MAPODDataItem { X = item.X };
                }
                else if (mav.DataGroups[key].Items.First().X != item.X)
                    throw new ApplicationException("invalid X");
                mav.DataGroups[key].Items.Add(item);
            }

            // Groups are sorted by ascending X. MeasuredXs, Lowers and Uppers are built from this
            // order and share its indices.
            mav.OrderedGroups = mav.DataGroups.Values.OrderBy(x => x.X).ToList();
            foreach (var group in mav.OrderedGroups)
            {
                group.BuildStatistics();
                group.ChosenDistribution = chosenDistribution;
            }
            PopulateMAPODTable(mav);
              
            // If any group could not produce the chosen distribution, the run stops with a message
            // and no results, and Completed stays unset.
            var chosenDists = from g in mav.OrderedGroups where g.Distributions[chosenDistribution] == null select g;
            if (chosenDists.Any())
            {
                MessageBox.Show(@"Invalid distribution");
                return;
            }
            // Each group's band is its active distribution's mean minus and plus one standard
            // deviation; mean 5 and SD 1 give 4 and 6.
            mav.Lowers = (mav.OrderedGroups.Select(v => v.ActiveDistribution)).Select(d => d.Mean - d.StdDev).ToArray();
            mav.Uppers = (mav.OrderedGroups.Select(v => v.ActiveDistribution)).Select(d => d.Mean + d.StdDev).ToArray();

            mav.MeasuredXs = (mav.OrderedGroups.Select(v => v.X)).ToArray();
            // Least-squares quadratics of the lower and upper band edges against X. The
            // coefficients come in ascending power order, which Evaluate.Polynomial uses below.
            mav.CoefsLower = Fit.Polynomial(mav.MeasuredXs, mav.Lowers, 2);
            mav.CoefsUpper = Fit.Polynomial(mav.MeasuredXs, mav.Uppers, 2);

            double min = mav.OrderedGroups.Min(v => v.X);
            double max = mav.OrderedGroups.Max(v => v.X);
            // Model Xs are evenly spaced from the smallest to the largest measured X inclusive; 5
            // points over 1 to 3 give 1, 1.5, 2, 2.5, 3.
            mav.ModelXs = Generate.LinearSpaced(Model.ModelAssistedNumPointsToGenerate, min, max);
            var XInds = Enumerable.Range(0, mav.ModelXs.Count());
            mav.ModelYsLower = mav.ModelXs.Select(x => Evaluate.Polynomial(x, mav.CoefsLower)).ToArray();
            mav.ModelYsUpper = mav.ModelXs.Select(x => Evaluate.Polynomial(x, mav.CoefsUpper)).ToArray();
            // Midpoint and width of the fitted band at each model X; lower 2 and upper 4 give
            // average 3 and range 2.
            mav.ModelYsAverage = XInds.Select(i => (mav.ModelYsUpper[i] + mav.ModelYsLower[i]) / 2).ToArray();
            mav.ModelYsRange = XInds.Select(i => Math.Abs(mav.ModelYsUpper[i] - mav.ModelYsLower[i])).ToArray();
            // Each model point gets a distribution built from the band midpoint and half its
            // width, so the example above passes 3 and 1.
            mav.ModelDistributions = XInds.Select(i => DistributionOptions.FitDistrtibution(chosenDistribution,mav.ModelYsAverage[i], mav.ModelYsRange[i] / 2)).ToArray();
            
           
               
            // The run stops the same way if any model point yields no distribution.
            if (mav.ModelDistributions.Any(dist => dist == null))
            {
                MessageBox.Show(@"Invalid distribution");
                return;
            }

            // Parallel.For calls this once per worker task. Each task gets its own Random, seeded
            // from ThreadSafeRandom, and its own distribution array that samples from it, so no
            // Random is shared across threads.
            Func<IContinuousDistribution[]> init = () => 
            {
                var rand = new ThreadSafeRandom();
                var randomSource = new Random(rand.NextInt());
                return XInds.Select(i => DistributionOptions.FitDistrtibution(chosenDistribution, mav.ModelYsAverage[i], mav.ModelYsRange[i] / 2, randomSource)).ToArray();
            };

            // Converged runs from all threads collect in a concurrent bag. The counters below
            // change only through Interlocked.
            var modelResults = new ConcurrentBag<Tuple<Processor, ProcessorResults>>();
            int nonConverge = 0;
            int converged = 0;
            int numProcessed = 0;

            // When only converged runs count, the loop may run up to MaxIterations but stops once
            // NumIterations have converged. Otherwise it runs exactly NumIterations times,
            // whatever converges.
            int totalIter = Model.ModelAssistedOnlyCountConverged ? Model.ModelAssistedMaxIterations : Model.ModelAssistedNumIterations ;
            var pResult = Parallel.For(0, totalIter, init, (iter, state, distributions) =>  
            {
                var p = _newProcessor.Invoke();
               
                // Each iteration fills a new processor with NumValuesPerPoint samples at every
                // model X; 50 Xs and 3 values give 150 points.
                for (int mi = 0; mi < mav.ModelXs.Count(); mi++)
                {
                    for (int si = 0; si < Model.ModelAssistedNumValuesPerPoint; si++)
                    {
                        var item = new ProcessorDataItem(mav.ModelXs[mi], distributions[mi].Sample());
                        
                        p.ProcessorData.Add(item);
                    }
                }
               
                var c = p.DoExecuteCalculation2(Model.Threshold);
               
                int nProcessed = Interlocked.Increment(ref numProcessed);

                // An AIC of exactly zero counts as non-converged, and that processor is dropped.
                if (c.AIC == 0)
                {
                    Interlocked.Increment(ref nonConverge);
                }
                else
                {
                    modelResults.Add(new Tuple<Processor, ProcessorResults>(p, c));   
                    int conv = Interlocked.Increment(ref converged);
                    if (Model.ModelAssistedOnlyCountConverged)
                    {
                        // Stop prevents new iterations but lets running ones finish, so slightly
                        // more than NumIterations results can be kept.
                        if (conv >= Model.ModelAssistedNumIterations)
                            state.Stop();
                        // Progress is converged count over target; 40 of 200 gives 0.2.
                        double pct = (double)conv / (double)Model.ModelAssistedNumIterations;
                        updateAction.Invoke(pct);
                    }
                    
                }
                if (!Model.ModelAssistedOnlyCountConverged)
                {
                    // Otherwise progress is iterations processed over the loop total.
                    double pct = (double)nProcessed / (double)totalIter;
                    updateAction.Invoke(pct);
                }
                // The task's distribution array is handed back unchanged for its next iteration.
                // The final callback has nothing to release.
                return distributions;
            }, (distributions) => { });
               

            results.NonConvergedResults = nonConverge;

            // With no converged runs, DataList and ModelResults keep the empty values set at the
            // start.
            if (modelResults.Any())
            {
                // The kept data set is the one with the lowest AIC.
                var top = modelResults.MinBy(x => x.Item2.AIC);
                results.DataList = top.Item1.ProcessorData;
                // Every converged result is kept, not only the best, for the AIC scatter plot and
                // the converged count.
                results.ModelResults = modelResults.Select(tup => tup.Item2).ToList();
            }
            results.Completed = true; // indicate the calculation has finished
        }
     
        /// <summary>
        /// Doubles use fixed-point invariant formatting, so 3.14159 becomes "3.14". Null becomes an
        /// empty string.
        /// </summary>
        private string Format(object o)
        {
            if (o == null)
                return "";
            else if (o is double)
                return ((double)o).ToString("F", System.Globalization.CultureInfo.InvariantCulture);
            else
                return o.ToString();
        }
        
        /// <summary>
        /// Writes a style block, then a grid table: a title row spanning all columns, a header row
        /// and one row per data entry. Every cell passes through Format.
        /// </summary>
        private void MakeTable(ReportBuilder builder, IEnumerable<object> headers, IEnumerable<IEnumerable<object>> data, string title = "")
        {
            builder.Style();
            builder.WriteLine(@"
table.gridtable {
                color:#333333;
	border-width: 1px;
                border-color: #666666;
	border-collapse: collapse;
}
            table.gridtable th {
                border-width: 1px;
                padding: 8px;
                border-style: solid;
                border-color: #666666;
	background-color: #dedede;
}
            table.gridtable td {
                border-width: 1px;
                padding: 8px;
                border-style: solid;
                border-color: #666666;
	background-color: #ffffff;
}
}
");
            builder.Style_();
            builder.Table("class=\"gridtable\"");
            builder.TableRow();
            // The title cell spans one column per header, so headers is enumerated here and again
            // below.
            builder.TableCell("colspan=" + headers.Count().ToString());
            builder.WriteLine(title);
            builder.TableCell_();
            builder.TableRow_();
            builder.TableRow();
            foreach (object C in headers)
            {
                builder.TableCell();
                builder.WriteLine(Format(C));
                builder.TableCell_();
            }
                
            builder.TableRow_();

            // Each row is written as given. A row with fewer or more values than headers is not
            // padded or cut.
            foreach (IEnumerable<object> Row in data)
            {
                builder.TableRow();
                foreach(object C in Row)
                {
                    builder.TableCell();
                    builder.WriteLine(Format(C));
                    builder.TableCell_();
                }
                builder.TableRow_();
            }
            builder.Table_();
        }


        /// <summary>
        /// Charts the measured Ys with both fitted curves, the group bounds and the best model's
        /// points, then a b0/b1 scatter of the fitted parameters. It needs MeasuredXs and the
        /// coefficients, which DoRun sets only past its distribution checks.
        /// </summary>
        public void GenerateReport(ReportBuilder builder)
        {


            var mav = _lastResults.ModelAssisted;
            var experimentalData = _lastResults.DataList;
            

            builder.InitModelAssistedBoundsChart(
                mav.MeasuredXs,
                mav.OrderedGroups.Select(dg => dg.Ys).ToArray(),
                new double[][] { mav.CoefsLower, mav.CoefsUpper },
                mav.OrderedGroups.Select(g => g.Lower).ToArray(),
                mav.OrderedGroups.Select(g => g.Upper).ToArray(),

                experimentalData.Select(x => x.X).ToArray(),
                experimentalData.Select(x => x.Y).ToArray()
            );
            builder.ChartToHTML(570, 430);

            // Only results with a positive, non-NaN AIC are plotted, in ascending AIC order. The
            // scatter is skipped when none remain.
            var ModelReports = (from dp in _lastResults.ModelResults where dp.AIC > 0 && !Double.IsNaN(dp.AIC) select dp).OrderBy(r => r.AIC).ToList();
            if (ModelReports.Any())
            {
                builder.InitModelAssistedScatterPlot(
                        ModelReports.Select(x => x.DParams.b0).ToArray(),
                        ModelReports.Select(x => x.DParams.b1).ToArray(),
                        ModelReports.Select(x => (double)x.AIC).ToArray());
                builder.ChartToHTML(570, 430);
            }
         

        }
        /// <summary>
        /// Lays four MakeTable tables side by side in one outer row, then states the converged and
        /// non-converged counts.
        /// </summary>
        public void GenerateReport2(ReportBuilder builder)
        {

            var mav = _lastResults.ModelAssisted;

            builder.Table();
            builder.TableRow();
            builder.TableCell();
            MakeTable(builder,
                new object[] { "X", "Y Avg", "Y SD" },
                mav.OrderedGroups.Select(g => new object[] { g.X, g.Average, g.SD }),
                "Measured Points");
            builder.TableCell_();

            builder.TableCell();
            MakeTable(builder,
                new object[] { "X", "Y Lower", "Y Upper" },
                mav.OrderedGroups.Select(g => new object[] { g.X, g.Lower, g.Upper }),
                "Lower/Upper (Points for poly fit)");
            builder.TableCell_();

            builder.TableCell();
            MakeTable(builder,
                new object[] { "X", "Fit Y Min", "Fit Y Max" },
                mav.ModelEnumerator.Select(i => new object[] { mav.ModelXs[i], mav.ModelYsLower[i], mav.ModelYsUpper[i] }),
                "Model Ranges (Polynomial Fit)");
            builder.TableCell_();

            builder.TableCell();
            MakeTable(builder,
                new object[] { "X", "Y" },
                _lastResults.DataList.Select(x => new object[] { x.X, x.Y }),
                "Best Model Points");
            builder.TableCell_();



            builder.TableRow_();
            builder.Table_();
            // ModelResults holds only converged runs, so its count is the converged total.
            builder.P(String.Format("Number Converged:{0}, NumberNonConverged:{1}", _lastResults.ModelResults.Count, _lastResults.NonConvergedResults));
        }

    }
}
