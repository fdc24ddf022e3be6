/*
 * Groups a processor's calculation delegates, source data, data and display options, and batch and
 * single results as public fields.
 */
namespace ZALLELIO.Processors
{
    public class AllProcessorData
    {
        public ProcessorCalculations Calculations;
        public ProcessorDataList SourceData;
        public ProcessorDataOptions DataOptions;
        public ProcessorDisplayOptions DisplayOptions;
        public ProcessorBatchResults BatchResults;
        public ProcessorResults Result;

    }

}
