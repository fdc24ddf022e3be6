/*
 * Declares processor model types and an interface for calculating, writing a report and exporting
 * to a CSV file.
 */
namespace ZALLELIO.Processors
{
  using MathNet.Numerics;
  using MathNet.Numerics.Distributions;
  using MathNet.Numerics.LinearAlgebra.Double;


  public enum ProcessorTypes { AhatVsA, Logit, Probit, LogLog, CLogLog }

  internal interface ISTATUSProcessor
  {
    void ExecuteCalculation();

    void GenerateReport(ReportBuilder reportBuilder);

    void ExportToCSV(string FileName);
  }
}
