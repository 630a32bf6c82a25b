/*
 * A dialog that lets the user pick zones and the energy services feeding them, then shows only
 * that part of the variant's overview diagram. The constructor builds a checkbox tree with one
 * parent per zone and child nodes tagged Heat, Cold, ResidentialCold, DHW or AC, according to the
 * zone's settings. On OK, the handler follows incoming connections from each checked zone to
 * distribution elements of the checked kinds, and from there upstream through AppendToList. It
 * then hides every overview child and shows the collected elements plus the connections whose two
 * ends are both visible. AfterCheck keeps parent and child check marks consistent.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;

using Nevron.Diagram;
using Nevron.Dom;

namespace BuildingModeller
{
    public class BMSelectSubviewElements : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.Button button1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView1.CheckBoxes = true;
            this.treeView1.Location = new System.Drawing.Point(13, 13);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(267, 172);
            this.treeView1.TabIndex = 0;
            this.treeView1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterCheck);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button1.Location = new System.Drawing.Point(13, 191);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // BMSelectSubviewElements
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(294, 226);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.treeView1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BMSelectSubviewElements";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select elements to be included in subview...";
            this.TopMost = true;
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Used to initialize check.
        /// </summary>
        private bool m_bUserCheck = true;

        /// <summary>
        /// Object storing the variant.
        /// </summary>
        private BMVariant m_oVariant;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public BMSelectSubviewElements(BMVariant oVariant)
        {
            InitializeComponent();
            // The designer caption is replaced with a localized string.
            this.Text = BMStaticMethods.GetLanguageString("SelectSubviewElementsHeader");

            // Construct TreeView
            m_oVariant = oVariant;
            // Zones alone become the tree's parents. Each node's Tag holds either the zone or a
            // service keyword that button1_Click later compares against.
            NNodeList aZones = oVariant.Overview.Children(BMFilters.FilterBMElementZone);
            TreeNode oParent, oChild;
            foreach (BMElementZone oZone in aZones)
            {
                // Append parents
                oParent = new TreeNode(oZone.ElementName);
                oParent.Tag = oZone;
                // Residential zones are cooled by house cold circuits.
                string strCold = (oZone.UtilizationProfile == "w01_ResidentialBuilding_EFH"
                    || oZone.UtilizationProfile == "w02_ResidentialBuilding_MFH") ? "ResidentialCold" : "Cold";

                // Append heating
                if (oZone.StaticConditioning == BMElementZone.NONE_DEFINED)
                {
                    // Heat is offered both for zones with no static conditioning defined and for
                    // HEAT_COOL zones, the same cases BMElementDistribution accepts for
                    // HEAT_SUPPLY.
                    oChild = oParent.Nodes.Add(BMStaticMethods.GetLanguageString("SelectSubviewElementsHeat"));
                    oChild.Tag = "Heat";
                }
                if (oZone.StaticConditioning == BMElementZone.HEAT_COOL)
                {
                    oChild = oParent.Nodes.Add(BMStaticMethods.GetLanguageString("SelectSubviewElementsHeat"));
                    oChild.Tag = "Heat";
                    oChild = oParent.Nodes.Add(BMStaticMethods.GetLanguageString("SelectSubviewElementsCold"));
                    // The cold tag depends on the profile, so for residential zones the OK handler
                    // looks for HOUSE_COLD distributions rather than COLD_SUPPLY ones.
                    oChild.Tag = strCold;
                }
                if (oZone.StaticConditioning == BMElementZone.COOL_ONLY)
                {
                    oChild = oParent.Nodes.Add(BMStaticMethods.GetLanguageString("SelectSubviewElementsCold"));
                    oChild.Tag = strCold;
                }

                // Append DHW
                if (oZone.DHW)
                {
                    oChild = oParent.Nodes.Add(BMStaticMethods.GetLanguageString("SelectSubviewElementsDHW"));
                    oChild.Tag = "DHW";
                }

                // Append AC
                if (oZone.ACConditioning == BMElementZone.AC_ONLY ||
                    oZone.ACConditioning == BMElementZone.AC_AND_MIXED ||
                    (oZone.ACConditioning == BMElementZone.NONE_DEFINED
                        && (oZone.UtilizationProfile == "w01_ResidentialBuilding_EFH"
                        || oZone.UtilizationProfile == "w02_ResidentialBuilding_MFH")))
                {
                    // The AC entry also appears for residential zones with no AC conditioning,
                    // matching the heat extract rule in BMElementDistribution.Connectable. A zone
                    // matching none of these services still gets a parent node without children.
                    oChild = oParent.Nodes.Add(BMStaticMethods.GetLanguageString("SelectSubviewElementsAC"));
                    oChild.Tag = "AC";
                }

                // Add node
                this.treeView1.Nodes.Add(oParent);
            }
        }

        /// <summary>
        /// Collects the elements to show. A checked zone is added even when none of its services is
        /// checked, and it then appears alone.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Get elements to be switched on
            NNodeList aSelected = new NNodeList();
            foreach (TreeNode sEnergyMedia in treeView1.Nodes)
            {
                if (sEnergyMedia.Checked)
                {
                    aSelected.Add(sEnergyMedia.Tag as BMElement);

                    // Get all energy carriers
                    NNodeList aDistributors = m_oVariant.Overview.Children(new FilterBMConnectionByToID((sEnergyMedia.Tag as BMElementZone).BMId));
                    // aDistributors holds the connections ending at this zone. For each checked
                    // service, only those whose source distribution has a matching Type are
                    // followed.
                    foreach (TreeNode oEnergySupply in sEnergyMedia.Nodes)
                    {
                        if (oEnergySupply.Checked)
                        {
                            if ((oEnergySupply.Tag as string) == "Heat")
                            {
                                foreach (BMConnection oConnection in aDistributors)
                                {
                                    if (((oConnection.FromShape as BMElementDistribution).Type == BMElementDistribution.HEAT_SUPPLY))
                                    {
                                        aSelected.AddNoDuplicates((oConnection.FromShape as BMElementDistribution));
                                        // AppendToList then adds everything upstream of that
                                        // distribution.
                                        AppendToList(aSelected, oConnection.FromShape as BMElement);
                                    }
                                }
                            }
                            else if ((oEnergySupply.Tag as string) == "Cold")
                            {
                                foreach (BMConnection oConnection in aDistributors)
                                {
                                    if (((oConnection.FromShape as BMElementDistribution).Type == BMElementDistribution.COLD_SUPPLY))
                                    {
                                        aSelected.AddNoDuplicates((oConnection.FromShape as BMElementDistribution));
                                        AppendToList(aSelected, oConnection.FromShape as BMElement);
                                    }
                                }
                            }
                            else if ((oEnergySupply.Tag as string) == "ResidentialCold")
                            {
                                foreach (BMConnection oConnection in aDistributors)
                                {
                                    if (((oConnection.FromShape as BMElementDistribution).Type == BMElementDistribution.HOUSE_COLD))
                                    {
                                        aSelected.AddNoDuplicates((oConnection.FromShape as BMElementDistribution));
                                        AppendToList(aSelected, oConnection.FromShape as BMElement);
                                    }
                                }
                            }
                            else if ((oEnergySupply.Tag as string) == "DHW")
                            {
                                foreach (BMConnection oConnection in aDistributors)
                                {
                                    if (((oConnection.FromShape as BMElementDistribution).Type == BMElementDistribution.DHW_SUPPLY))
                                    {
                                        aSelected.AddNoDuplicates((oConnection.FromShape as BMElementDistribution));
                                        AppendToList(aSelected, oConnection.FromShape as BMElement);
                                    }
                                }
                            }
                            else if ((oEnergySupply.Tag as string) == "AC")
                            {
                                foreach (BMConnection oConnection in aDistributors)
                                {
                                    // The AC entry gathers all three air conditioning distribution
                                    // types.
                                    if (((oConnection.FromShape as BMElementDistribution).Type == BMElementDistribution.AIR_CONDITIONING_COLD_SUPPLY) ||
                                        ((oConnection.FromShape as BMElementDistribution).Type == BMElementDistribution.AIR_CONDITIONING_HEAT_EXTRACT_SUPPLY) ||
                                        ((oConnection.FromShape as BMElementDistribution).Type == BMElementDistribution.AIR_CONDITIONING_HEAT_SUPPLY))
                                    {
                                        aSelected.AddNoDuplicates((oConnection.FromShape as BMElementDistribution));
                                        AppendToList(aSelected, oConnection.FromShape as BMElement);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Inactivate all elements
            NNodeList aAllElements = m_oVariant.Overview.Children(null);
            // Every child of the overview, connections included, is hidden first, so only what is
            // made visible below stays on screen.
            foreach (NShape o in aAllElements)
            {
                o.Visible = false;
            }

            // Activate selected elements
            foreach (BMElement oElem in aSelected)
            {
                oElem.Visible = true;
            }

            // Show all connections, that belong to elements
            NNodeList aConn = m_oVariant.Overview.Children(BMFilters.FilterBMConnection);
            foreach (BMConnection oConn in aConn)
            {
                // A connection is shown only when both of its ends were collected. A distribution
                // kept visible through one zone still has its link to an unchecked zone hidden.
                if (oConn.FromElement.Visible && oConn.ToElement.Visible)
                {
                    oConn.Visible = true;
                }
            }

            // Close dialog
            this.Close();
        }

        /// <summary>
        /// Recursively add nodes to node list.
        /// </summary>
        /// <param name="pList">List to append nodes to.</param>
        /// <param name="pElement">Element to be evaluated.</param>
        private void AppendToList(NNodeList pList, BMElement pElement)
        {
            // Walks upstream: every element with a connection ending at pElement is added and then
            // searched the same way, so the recursion ends at elements that have no incoming
            // connections. AddNoDuplicates keeps an element reached by two paths in the list only
            // once.
            NNodeList aConnections = m_oVariant.Overview.Children(new FilterBMConnectionByToID(pElement.BMId));
            if (aConnections.Count == 0)
            {
                return;
            }

            foreach (BMConnection oConn in aConnections)
            {
                pList.AddNoDuplicates((oConn.FromShape as BMElement));
                AppendToList(pList, oConn.FromShape as BMElement);
            }
        }

        /// <summary>
        /// m_bUserCheck is cleared while this handler sets Checked itself, because each of those
        /// assignments raises AfterCheck again. The nested calls then do nothing, and the flag is
        /// restored on both exits.
        /// </summary>
        private void treeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (m_bUserCheck)
            {
                m_bUserCheck = false;

                // Check if this was a child node
                if (e.Node.Parent != null)
                {
                    // If node to be checked, check parent, too
                    if (e.Node.Checked)
                    {
                        // Example: checking Heat under a zone also checks the zone. The loop below
                        // then finds Heat checked and returns at once.
                        e.Node.Parent.Checked = true;
                    }

                    // Check if other children are checked
                    foreach (TreeNode oChild in e.Node.Parent.Nodes)
                    {
                        if (oChild.Checked)
                        {
                            m_bUserCheck = true;
                            return;         // At least one is checked
                        }
                    }

                    // Reached when no child is checked, for example after unchecking a zone's last
                    // service. Because the flag is still cleared, unchecking the parent here does
                    // not cascade to its children.
                    e.Node.Parent.Checked = false;
                }
                // This was a parent node, set all children
                else
                {
                    // Checks all children
                    foreach (TreeNode oChild in e.Node.Nodes)
                    {
                        // Checking or unchecking a zone sets all of its services the same way.
                        oChild.Checked = e.Node.Checked;
                    }
                }

                m_bUserCheck = true;
            }
        }
    }
}
