using PrideZa.ConnectionBasicTypes;
using System;

namespace PrideZa.ConnectionCheck.Common
{
    /// <summary>
    /// Provides static methods to set Unity Check values and statuses for individual checks.
    /// </summary>
    public static class UnityCheckManager
    {
        /// <summary>
        /// Sets the Unity Check values for individual check types.
        /// </summary>
        /// <param name="ctx">The anchor check result.</param>
        /// <param name="newUnityCheckValue">The calculated unit check value.</param>
        /// <param name="unityCheckType">Unity check type.</param>
        public static void Update(IAnchorCheckResData ctx, double newUnityCheckValue, ConnectionBasicTypes.Data.UnityCheckType unityCheckType = ConnectionBasicTypes.Data.UnityCheckType.Compression)
        {
            // Compression only feeds the overall maximum, since it has no dedicated field.
            switch (unityCheckType)
            {
                case ConnectionBasicTypes.Data.UnityCheckType.Tension:
                    {
                        ctx.UnityCheckTensionMax = Math.Max(ctx.UnityCheckTensionMax, newUnityCheckValue);
                        break;
                    }

                case ConnectionBasicTypes.Data.UnityCheckType.Shear:
                    {
                        ctx.UnityCheckShearMax = Math.Max(ctx.UnityCheckShearMax, newUnityCheckValue);
                        break;
                    }
            }

            // Values only ever ratchet upward, so the result must be reset before a new
            // evaluation.
            ctx.MaxUnityCheck = Math.Max(ctx.MaxUnityCheck, newUnityCheckValue);
        }

        /// <summary>
        /// Sets the total check status according to the Unity Check values.
        /// </summary>
        /// <param name="ctx">The anchor check result.</param>
        public static void SetCheckStatus(IAnchorCheckResData ctx)
        {
            // The check passes only if every ratio is at most 1.0, no cone check failed, and all
            // base plate anchors are of the same type.
            ctx.CheckStatus =
                ctx.MaxUnityCheck <= 1.0 &&
                !ctx.ConcreteConeCheckInTensionFailed &&
                !ctx.ConcreteConeCheckInShearFailed &&
                ctx.AreBasePlatesAnchorsOfSameType;
        }
    }
}
