/*
 * Holds result objects in memory keyed by string ID, for adding, removing and looking them up.
 */
namespace LormeTix
{
    using System.Collections.Generic;

    internal class SendReplyResultManager
    {
        private Dictionary<string, object> mResults = new Dictionary<string, object>();
        /// <summary>
        /// Dictionary.Add throws on a duplicate or null id, so true comes back only when the entry
        /// was stored; an existing entry is never replaced.
        /// </summary>
        public bool AddResult(string id, object result)
        {
            this.mResults.Add(id, result);
            return true;
        }

        public void RemoveResult(string id)
        {
            if (id != null && id.Length > 0 && this.mResults.ContainsKey(id))
            {
                this.mResults.Remove(id);
            }
        }

        public object FindResultById(string id)
        {
            object obj = null;
            if (this.mResults.ContainsKey(id))
            {
                obj = this.mResults[id];
            }
            return obj;
        }
    }
}
