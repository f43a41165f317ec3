/*
 * Keeps a registry of BackgroundWorker instances keyed by newly generated GUID strings, so callers
 * can create a worker, later find it by key or by instance, and drop it. AddBackgroundWorker
 * creates both the worker and its key and hands them back through ref parameters. The other
 * methods only read or remove dictionary entries and never start, cancel or dispose a worker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace LormeTix
{
    class ThreadingManager
    {
        #region Class Private Variables

        private Dictionary<string, BackgroundWorker> mThreadingDictionary = new Dictionary<string, BackgroundWorker>();
        #endregion
        
        #region Public Functions
        /// <summary>
        /// Add Background worker to dictionary
        /// </summary>
        public bool AddBackgroundWorker(ref string id, ref BackgroundWorker worker)
        {
            // Any worker or id passed in is replaced, so callers need not supply initialized
            // values.
            worker = new BackgroundWorker();
            id = System.Guid.NewGuid().ToString();
            mThreadingDictionary.Add(id, worker);
            return true;
        }

        /// <summary>
        /// Remove worker
        /// </summary>
        public void RemoveWorker(string id)
        {
            if ((null != id) && id.Length > 0 && this.mThreadingDictionary.ContainsKey(id))
            {
                this.mThreadingDictionary.Remove(id);
            }
        }

        /// <summary>
        /// Get worker ID By Value
        /// </summary>
        public string FindWorkerIdByValue(BackgroundWorker worker)
        {
            string id = null;
            // The ContainsValue check and the loop each scan all entries; when nothing matches, id
            // stays null.
            if (mThreadingDictionary.ContainsValue(worker))
            {
                foreach (KeyValuePair<string, BackgroundWorker> current in mThreadingDictionary)
                {
                    if (current.Value == worker)
                    {
                        id = current.Key;
                        break;
                    }
                }
            }
            return id;
        }

        /// <summary>
        /// Get worker By Id
        /// </summary>
        public BackgroundWorker FindWorkerById(string id)
        {
            BackgroundWorker worker = null;
            // An id that was never added, or was already removed, yields null rather than an
            // exception.
            if (this.mThreadingDictionary.ContainsKey(id))
            {
                worker = this.mThreadingDictionary[id];
            }
            return worker;
        }
        #endregion
    }
}
