/*
 * Supplies per-thread random generators and a result holder for model-assisted runs.
 * ThreadSafeRandom keeps one shared generator that, under a lock, seeds a separate generator for
 * each thread, so threads never share a Random instance. ModelAssistedResults bundles per-model
 * processor results, the data list, the count of non-converged results and a completion flag.
 */
using ZALLELIO.Processors;
using System;
using System.Collections.Generic;

namespace ZALLELIO.ModelAssistedPOD
{
    public class ThreadSafeRandom
    {
        static readonly Random _global = new Random();
        [ThreadStatic]
        static Random _local;

        public ThreadSafeRandom()
        {
            SeedThisThread();
        }

        /// <summary>
        /// Seeds only once per thread; the lock is needed because the shared generator is not safe
        /// to use from several threads.
        /// </summary>
        static void SeedThisThread()
        {
            if (_local == null)
            {
                int seed;
                lock (_global)
                {
                    seed = _global.Next();
                }
                _local = new Random(seed);
            }
        }

        public double NextDouble()
        {
            // Uses the generator of the calling thread, not the one that built this instance,
            // seeding it first if this thread has none yet.
            SeedThisThread();
            return _local.NextDouble();
        }
        /// <summary>
        /// Scales NextDouble from [0, 1) onto about [−int.MaxValue, int.MaxValue): 0 gives
        /// −2147483647 and 0.5 gives 0.
        /// </summary>
        public int NextInt()
        {
            return (int)(NextDouble() * (double)int.MaxValue * 2 - (double)int.MaxValue);
        }
    }
    public class ModelAssistedResults
    {
        public int NonConvergedResults = 0;
        public List<ProcessorResults> ModelResults;
        public ProcessorDataList DataList;

        public ModelAssistedValues ModelAssisted;
        public bool Completed = false;
    }
}
