namespace FENRATRA
{
    // The state of an Http_FENRATRA request.
    public enum NetState
    {
        /// <summary>
        /// Unknown is 0, the value of a NetState field that was never set.
        /// </summary>
        Unknown,
        Wait,
        Succ,
        Fail,
    }
}
