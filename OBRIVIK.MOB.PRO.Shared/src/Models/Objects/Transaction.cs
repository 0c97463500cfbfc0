/*
 * Display model for one transaction with its date and amount.
 */
namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    using System;

    using Newtonsoft.Json;

    using OBRIVIK.MOB.PRO.Shared.Helpers;

    public class Transaction
    {
        public int Identifier { get; set; }
        public string Description { get; set; }
        public DateTime DateTime { get; set; }
        /// <summary>
        /// Formatted with ToAmountString on each read, so it always matches Amount.
        /// </summary>
        public string AmountString => Amount.ToAmountString();
        public double Amount { get; set; }
    }
}
