namespace PrideZa.AppAutomation
{
    using System.Collections.Concurrent;

    /// <summary>
    /// Allows to keep Calc instances and reuse them
    /// </summary>
    public static class CalcServiceController<T>
    {
        /// <summary>
        /// Initializes static members of the <see cref="CalcServiceController{T}"/> class.
        /// </summary>
        static CalcServiceController()
        {
            // The bag is unordered, so there is no guarantee which pooled instance a later take
            // returns; one bag exists per closed generic type T.
            RunningServices = new ConcurrentBag<T>();
        }

        private static ConcurrentBag<T> RunningServices { get; set; }

        /// <summary>
        /// Add the calculation service
        /// </summary>
        /// <param name="calc">The calc</param>
        public static void Add(T calc)
        {
            RunningServices.Add(calc);
        }

        /// <summary>
        /// Try get the calculation service
        /// </summary>
        /// <returns>The calculation service or the default value when none is available.</returns>
        public static T TryTake()
        {
            // When the bag is empty, TryTake leaves calc at default, so reference types get null
            // and callers must check for it.
            T calc = default;

            RunningServices.TryTake(out calc);

            return calc;
        }
    }
}
