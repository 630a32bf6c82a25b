/*
 * A keyboard tool that turns Ctrl+Z into an undo event carrying the last transaction taken from
 * BMHistory, and replaces the built-in delete with a deleteSelection event. Subscribers do the
 * actual undo and deletion.
 */
using System;
using Nevron.Diagram;
using Nevron.Dom;
using Nevron.GraphicsCore;
using Nevron.Collections;
using Nevron.Drawing;
using System.Windows.Forms;
using Nevron.Diagram.Shapes;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using Nevron.Diagram.WinForm;
using System.Windows.Forms.VisualStyles;


namespace BuildingModeller
{
    [Serializable]
    public class BMKeyboardTool : NKeyboardTool
    {
        #region Constructors

        /// <summary>
        /// The default constructor. Constructs a new BMKeyboardTool.
        /// </summary>
        public BMKeyboardTool()
        {
            // Set up command name
            this.Name = "BMKeyboardTool";
            this.Enabled = true;
        }

        #endregion
        /// <summary>
        /// Receives the transaction popped from BMHistory, which the subscriber is expected to
        /// reverse.
        /// </summary>
        internal delegate void UndoTransaction(BMTransaction oUndo);

        internal event UndoTransaction undoTransaction;
        public delegate void DeleteSelection();
        

        /// <summary>
        /// Raised in place of the base delete. With no subscriber, the delete key removes nothing.
        /// </summary>
        public event DeleteSelection deleteSelection;

        /// <summary>
        /// The base handler runs first for every key. Character 26, which KeyPress reports for
        /// Ctrl+Z, is then marked handled and reported as processed.
        /// </summary>
        public override bool ProcessKeyPress( KeyPressEventArgs e)
        {
            bool bResult = base.ProcessKeyPress(e);

            if (e.KeyChar == 26)
            {
                e.Handled = true;
                // The history is popped only when someone listens, so an unsubscribed tool leaves
                // BMHistory unchanged.
                if(this.undoTransaction != null) 
                this.undoTransaction(BMHistory.PopLastTransaction());
                return true;
            }
            return bResult;
        }

        /// <summary>
        /// Overrides the base deletion completely. Removal happens only through the deleteSelection
        /// subscriber.
        /// </summary>
        protected override void Delete()
        {
            if (this.deleteSelection != null)
                this.deleteSelection();
        }
    }
}
