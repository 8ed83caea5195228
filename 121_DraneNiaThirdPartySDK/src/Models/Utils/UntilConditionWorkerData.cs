/*
 * Carries a sleep time and a maximal repeat count for IUntilConditionWorker, checked on
 * construction: sleepTime may be 0 but not negative, and maximalTimes must be at least 1, or an
 * ArgumentException is thrown.
 */
using System;

namespace DraneNia.ThirdParty.SDK.Models.Utils {
    internal class UntilConditionWorkerData {

        public UntilConditionWorkerData(int sleepTime, int maximalTimes) {
            if (sleepTime < 0) {
                throw new ArgumentException("sleepTime has to be greater or equal than 0");
            }

            if (maximalTimes <= 0) {
                throw new ArgumentException("maximalTimes has to be greater than 0");
            }

            SleepTime = sleepTime;
            MaximalTimes = maximalTimes;
        }
        public UntilConditionWorkerData(int sleepTime) : this(sleepTime, 100) {
        }

        public UntilConditionWorkerData() : this(50, 100){

        }

        public int SleepTime { get; }
        public int MaximalTimes { get; }

        public static UntilConditionWorkerData CreateHardData() {
            return new UntilConditionWorkerData(100, 1000);
        }

        public static UntilConditionWorkerData Default() {
            return new UntilConditionWorkerData();
        }

        /// <summary>
        /// Infinite is still bounded, at a sleep of 100 per try for up to 1,000,000 tries.
        /// </summary>
        public static UntilConditionWorkerData Infinite() {
            return new UntilConditionWorkerData(100, 1000000);
        }

        /// <summary>
        /// ReadData sleeps 15 per try for 100 tries, and WriteData equals Default, with 50 and 100.
        /// </summary>
        public static UntilConditionWorkerData ReadData() {
            return new UntilConditionWorkerData(15);
        }

        public static UntilConditionWorkerData WriteData() {
            return Default();
        }
    }
}
