namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    using OBRIVIK.MOB.PRO.Shared.Models.Enums;

    /// <summary>
    /// Outcome of an operation: a status, an optional result and an optional error. The
    /// one-argument constructors infer the status. A string gives Failed with that error and
    /// default(T); a T gives Success. For Attempt&lt;string&gt;, a single string argument picks the
    /// error overload.
    /// </summary>
    public class Attempt<T>
    {
        /// <summary>
        /// Var for Property Status
        /// </summary>
        public AttemptResult Status
        { get; set; }

        /// <summary>
        /// Var for Property Result
        /// </summary>
        public T Result
        { get; set; }

        /// <summary>
        /// Var for Property Error
        /// </summary>
        public string Error
        { get; set; }

        /// <summary>
        /// Constructor by Default for Attempt
        /// </summary>
        /// <param name="status"></param>
        /// <param name="result"></param>
        /// <param name="error"></param>
        public Attempt(AttemptResult status, T result, string error)
        {
            Status = status;
            Result = result;
            Error = error;
        }

        /// <summary>
        /// Constructor for Attempt
        /// </summary>
        /// <param name="status"></param>
        /// <param name="result"></param>
        public Attempt(AttemptResult status, T result) : this(status, result, null)
        { }

        /// <summary>
        /// Constructor for Attempt
        /// </summary>
        /// <param name="status"></param>
        public Attempt(AttemptResult status) : this(status, default(T), null)
        { }

        /// <summary>
        /// Constructor for Attempt
        /// </summary>
        /// <param name="error"></param>
        public Attempt(string error) : this(AttemptResult.Failed, default(T), error)
        { }

        /// <summary>
        /// Constructor for Attempt
        /// </summary>
        /// <param name="result"></param>
        public Attempt(T result) : this(AttemptResult.Success, result, null)
        { }
    }
}
