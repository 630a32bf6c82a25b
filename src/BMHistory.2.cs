using System;
using System.Collections;

namespace BuildingModeller
{
    /*
     * BMHistory keeps a record of changes in the diagram so that it can undo changes.
     * It stores a collection of BMTransaction which stores a collection of BMTransactionItem
     * BMTransactionItem are actions that changes on a BM object on the diagram
     * BMTransaction bunches them together to be undone at once.
     */
    static class BMHistory           
    {
        /// <summary>
        /// Static, so there is one undo history shared by every diagram in the process.
        /// </summary>
        private static ArrayList m_oUndoStack = new ArrayList();
        private static bool m_bAutoUpdate = true;
        private static BMTransaction m_oCurrentTransAction = null;

        /// <summary>
        /// Replaces any transaction already open without committing it, so its recorded items are
        /// lost.
        /// </summary>
        static public void StartTransaction(string sType)
        {
            m_oCurrentTransAction = new BMTransaction(sType);
        }

        /// <summary>
        /// Throws when nothing is open, so every Commit must follow a StartTransaction that was not
        /// aborted or committed already.
        /// </summary>
        static internal void CommitTransaction()
        {
            if (m_oCurrentTransAction == null)
            {
                throw new System.Exception("BMHistory.CommitTransaction: No currently active transaction");
            }
            // Committed transactions are appended, so the newest sits at the end and is undone
            // first.
            m_oUndoStack.Add(m_oCurrentTransAction);
            m_oCurrentTransAction = null;
        }

        static internal void AbortTransaction()
        {
            m_oCurrentTransAction = null;
        }

        /*
         * Records a change on a shape property
         * Params:  sBMId - id to do with the BM object that the property is being changed
         *          oValue - the current value of the property so it can be re-applied back to this
         *                   property later
         */
        static internal void AddToTransaction(string sBMId, object oValue)
        {
            // The stored value is the one from before the change, so undo can write it back.
            BMTransactionItem oTI = new BMTransactionItem(sBMId, oValue);

            // Throws a NullReferenceException unless a transaction has been started.
            m_oCurrentTransAction.Add(oTI);
        }

        /*
         * Removes the series of changes from the 'stack' so it cannot be undone until any further changes happen
         */
        static internal void AutoReset()
        {
            // When AllowAutoReset is false the history survives, so a batch of changes can run
            // without losing earlier undo steps.
            if (m_bAutoUpdate)
            {
                m_oUndoStack.Clear();
            }
        }

        static internal bool AllowAutoReset
        {
            get { return m_bAutoUpdate; }
            set { m_bAutoUpdate = value; }
        }

        /// <summary>
        /// Returns null when there is nothing to undo; callers must handle that case.
        /// </summary>
        static internal BMTransaction PopLastTransaction()
        {
            if (m_oUndoStack.Count > 0)
            {
                BMTransaction oT = m_oUndoStack[m_oUndoStack.Count - 1] as BMTransaction;
                m_oUndoStack.RemoveAt(m_oUndoStack.Count - 1);

                return oT;
            }
            return null;
        }

        /// <summary>
        /// Returns the type of the open transaction, or null when none is recording.
        /// </summary>
        static internal string TransactionRecording
        {
            get
            {
                if (m_oCurrentTransAction == null) return null;
                else
                    return m_oCurrentTransAction.Type;
            }
        }
    }
}
