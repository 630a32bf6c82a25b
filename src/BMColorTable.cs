/*
 * Supplies the colors that the Windows Forms professional ToolStrip renderer uses for menus,
 * toolbars and their buttons, built from 29 integer ARGB values given to the constructor. The
 * constructor creates the bmRGB dictionary and hands it to InitBMColors. InitBMColors turns each
 * integer into a Color and adds six Middle colors, each the per-channel average of a Begin and End
 * pair. Every overridden property then reads one entry through FromKnownColor. Several properties
 * share an entry, so one input can color more than one part of the UI. The table is filled once
 * while constructing and is only read afterwards.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BuildingModeller
{
    /// <summary>
    /// Derives from ProfessionalColorTable so it can be given to a ToolStripProfessionalRenderer;
    /// any color property not overridden here keeps the base class value.
    /// </summary>
    class BMColorTable : ProfessionalColorTable
    {
        #region Types

        /// <summary>
        /// Keys for the bmRGB dictionary, with thirty-five distinct members. InitBMColors writes an
        /// entry for every one of them, which is why FromKnownColor finds each key the properties
        /// ask for.
        /// </summary>
        internal enum KnownColors
        {
            ButtonPressedBorder,
            MenuItemBorder,
            MenuItemBorderMouseOver,
            MenuItemSelected,
            CheckBackground,
            CheckBackgroundMouseOver,
            GripDark,
            GripLight,
            MenuStripGradientBegin,
            MenuStripGradientEnd,
            ImageMarginRevealedGradientBegin,
            ImageMarginRevealedGradientEnd,
            ImageMarginRevealedGradientMiddle,
            MenuItemPressedGradientBegin,
            MenuItemPressedGradientEnd,
            ButtonPressedGradientBegin,
            ButtonPressedGradientEnd,
            ButtonPressedGradientMiddle,
            ButtonSelectedGradientBegin,
            ButtonSelectedGradientEnd,
            ButtonSelectedGradientMiddle,
            OverflowButtonGradientBegin,
            OverflowButtonGradientEnd,
            OverflowButtonGradientMiddle,
            ButtonCheckedGradientBegin,
            ButtonCheckedGradientEnd,
            ButtonCheckedGradientMiddle,
            ImageMarginGradientBegin,
            ImageMarginGradientEnd,
            ImageMarginGradientMiddle,
            MenuBorder,
            ToolStripDropDownBackground,
            ToolStripBorder,
            SeparatorDark,
            SeparatorLight,
            /// <summary>
            /// An alias with the same value as SeparatorLight, so used as a key it reads the
            /// SeparatorLight entry, not a separate one.
            /// </summary>
            LastKnownColor = SeparatorLight,
        } ;
        
        #endregion

        /// <summary>
        /// Maps each key to its resolved Color; assigned in the constructor and afterwards only
        /// read, through ColorTable.
        /// </summary>
        private Dictionary<KnownColors, Color> bmRGB;

        #region Construction

        /// <summary>
        /// Create a color table with our colors
        /// </summary>
        public BMColorTable(int iButtonPressedBorder,
            int iMenuItemBorder,
            int iMenuItemBorderMouseOver,
            int iMenuItemSelected,
            int iCheckBackground,
            int iCheckBackgroundMouseOver,
            int iGripDark,
            int iGripLight,
            int iMenuStripGradientBegin,
            int iMenuStripGradientEnd,
            int iImageMarginRevealedGradientBegin,
            int iImageMarginRevealedGradientEnd,
            int iMenuItemPressedGradientBegin,
            int iMenuItemPressedGradientEnd,
            int iButtonPressedGradientBegin,
            int iButtonPressedGradientEnd,
            int iButtonSelectedGradientBegin,
            int iButtonSelectedGradientEnd,
            int iOverflowButtonGradientBegin,
            int iOverflowButtonGradientEnd,
            int iButtonCheckedGradientBegin,
            int iButtonCheckedGradientEnd,
            int iImageMarginGradientBegin,
            int iImageMarginGradientEnd,
            int iMenuBorder,
            int iToolStripDropDownBackground,
            int iToolStripBorder,
            int iSeparatorDark,
            int iSeparatorLight)
            : base()
        {
            // The argument is only a starting capacity; the dictionary grows as entries are added.
            bmRGB = new Dictionary<KnownColors, Color>(34);
            // Filling inside the constructor means the renderer never sees an empty table; a
            // property read on an empty dictionary would throw KeyNotFoundException.
            InitBMColors(ref bmRGB,
                iButtonPressedBorder,
                iMenuItemBorder,
                iMenuItemBorderMouseOver,
                iMenuItemSelected,
                iCheckBackground,
                iCheckBackgroundMouseOver,
                iGripDark,
                iGripLight,
                iMenuStripGradientBegin,
                iMenuStripGradientEnd,
                iImageMarginRevealedGradientBegin,
                iImageMarginRevealedGradientEnd,
                iMenuItemPressedGradientBegin,
                iMenuItemPressedGradientEnd,
                iButtonPressedGradientBegin,
                iButtonPressedGradientEnd,
                iButtonSelectedGradientBegin,
                iButtonSelectedGradientEnd,
                iOverflowButtonGradientBegin,
                iOverflowButtonGradientEnd,
                iButtonCheckedGradientBegin,
                iButtonCheckedGradientEnd,
                iImageMarginGradientBegin,
                iImageMarginGradientEnd,
                iMenuBorder,
                iToolStripDropDownBackground,
                iToolStripBorder,
                iSeparatorDark,
                iSeparatorLight);
        }       
        #endregion

        #region Conversion
        /// <summary>
        /// Uses the dictionary indexer, which throws KeyNotFoundException for a missing key;
        /// because InitBMColors writes all 35 keys, every property in this class resolves.
        /// </summary>
        internal Color FromKnownColor(KnownColors color)
        {
            return ColorTable[color];
        }

        /// <summary>
        /// Writes by indexer assignment, so a key already present is overwritten and a second call
        /// on the same table replaces every color; the dictionary passed in must not be null.
        /// Color.FromArgb(int) reads each integer as 0xAARRGGBB, so the top byte is alpha:
        /// 0x00FF0000 gives a fully transparent red, 0xFFFF0000 an opaque one. The six Middle
        /// entries have no parameter of their own and are derived from their Begin and End values.
        /// </summary>
        internal static void InitBMColors(
            ref Dictionary<KnownColors, Color> rgbTable,
            int iButtonPressedBorder,
            int iMenuItemBorder,
            int iMenuItemBorderMouseOver,
            int iMenuItemSelected,
            int iCheckBackground,
            int iCheckBackgroundMouseOver,
            int iGripDark,
            int iGripLight,
            int iMenuStripGradientBegin,
            int iMenuStripGradientEnd,
            int iImageMarginRevealedGradientBegin,
            int iImageMarginRevealedGradientEnd,
            int iMenuItemPressedGradientBegin,
            int iMenuItemPressedGradientEnd,
            int iButtonPressedGradientBegin,
            int iButtonPressedGradientEnd,
            int iButtonSelectedGradientBegin,
            int iButtonSelectedGradientEnd,
            int iOverflowButtonGradientBegin,
            int iOverflowButtonGradientEnd,
            int iButtonCheckedGradientBegin,
            int iButtonCheckedGradientEnd,
            int iImageMarginGradientBegin,
            int iImageMarginGradientEnd,
            int iMenuBorder,
            int iToolStripDropDownBackground,
            int iToolStripBorder,
            int iSeparatorDark,
            int iSeparatorLight)
        {
            // Plain conversions keep whatever alpha byte the caller put in the integer.
            rgbTable[KnownColors.GripDark] = Color.FromArgb((int)iGripDark);

            rgbTable[KnownColors.SeparatorDark] = Color.FromArgb((int)iSeparatorDark);


            rgbTable[KnownColors.MenuItemSelected] = Color.FromArgb((int)iMenuItemSelected);
            rgbTable[KnownColors.ButtonPressedBorder] = Color.FromArgb((int)iButtonPressedBorder);
            rgbTable[KnownColors.CheckBackground] = Color.FromArgb((int)iCheckBackground);
            rgbTable[KnownColors.MenuItemBorder] = Color.FromArgb((int)iMenuItemBorder);
            rgbTable[KnownColors.CheckBackgroundMouseOver] = Color.FromArgb((int)iCheckBackgroundMouseOver);
            rgbTable[KnownColors.MenuItemBorderMouseOver] = Color.FromArgb((int)iMenuItemBorderMouseOver);
            rgbTable[KnownColors.ToolStripDropDownBackground] = Color.FromArgb((int)iToolStripDropDownBackground);
            rgbTable[KnownColors.MenuBorder] = Color.FromArgb((int)iMenuBorder);

            rgbTable[KnownColors.SeparatorLight] = Color.FromArgb((int)iSeparatorLight);
            rgbTable[KnownColors.ToolStripBorder] = Color.FromArgb((int)iToolStripBorder);

            //-------------- "Begin"-Farbe in der linken, unteren Ecke -----
            rgbTable[KnownColors.MenuStripGradientBegin] = Color.FromArgb((int)iMenuStripGradientBegin);

            //-------------- "End"-Farbe in der rechten, oberen Ecke --------
            rgbTable[KnownColors.MenuStripGradientEnd] = Color.FromArgb((int)iMenuStripGradientEnd);

            rgbTable[KnownColors.ImageMarginGradientBegin] = Color.FromArgb((int)iImageMarginGradientBegin);

            // Averages each RGB channel of Begin and End with integer division and sets alpha to
            // 255, ignoring the alpha of both inputs. Example: Begin 0xFF204060 and End 0xFF6080A0
            // give red (0x20+0x60)/2 = 0x40, green (0x40+0x80)/2 = 0x60, blue (0x60+0xA0)/2 =
            // 0x80, so the middle is 0xFF406080. Odd sums round down, as (1+2)/2 = 1. Masking and
            // shifting first isolate one byte, so each sum is at most 510 and cannot overflow.
            rgbTable[KnownColors.ImageMarginGradientMiddle] = Color.FromArgb(255,
                                (int)((((int)iImageMarginGradientBegin & 0x00FF0000) >> 16) + (((int)iImageMarginGradientEnd & 0x00FF0000) >> 16)) / 2,
                                (int)((((int)iImageMarginGradientBegin & 0x0000FF00) >> 8) + (((int)iImageMarginGradientEnd & 0x0000FF00) >> 8)) / 2,
                                (int)((((int)iImageMarginGradientBegin & 0x000000FF) + ((int)iImageMarginGradientEnd & 0x000000FF)) / 2));

            //-------------- Rechts-unten-Farbe -----
            rgbTable[KnownColors.ImageMarginGradientEnd] = Color.FromArgb((int)iImageMarginGradientEnd);

            //-------------- Button >> ------------
            rgbTable[KnownColors.OverflowButtonGradientBegin] = Color.FromArgb((int)iOverflowButtonGradientBegin);
            // The same channel average for the overflow button; the middle comes out opaque even
            // when Begin and End both carry a lower alpha.
            rgbTable[KnownColors.OverflowButtonGradientMiddle] = Color.FromArgb(255,
                                (int)((((int)iOverflowButtonGradientBegin & 0x00FF0000) >> 16) + (((int)iOverflowButtonGradientEnd & 0x00FF0000) >> 16)) / 2,
                                (int)((((int)iOverflowButtonGradientBegin & 0x0000FF00) >> 8) + (((int)iOverflowButtonGradientEnd & 0x0000FF00) >> 8)) / 2,
                                (int)((((int)iOverflowButtonGradientBegin & 0x000000FF) + ((int)iOverflowButtonGradientEnd & 0x000000FF)) / 2));
            rgbTable[KnownColors.OverflowButtonGradientEnd] = Color.FromArgb((int)iOverflowButtonGradientEnd);

            //-------------- MenuItem gedrückt, linke Eckfarbe ------
            rgbTable[KnownColors.MenuItemPressedGradientBegin] = Color.FromArgb((int)iMenuItemPressedGradientBegin);

            //-------------- MenuItem gedrückt, rechte Eckfarbe -------
            rgbTable[KnownColors.MenuItemPressedGradientEnd] = Color.FromArgb((int)iMenuItemPressedGradientEnd);

            rgbTable[KnownColors.ImageMarginRevealedGradientBegin] = Color.FromArgb((int)iImageMarginRevealedGradientBegin);

            // Averaged middle of the revealed image margin. MenuItemPressedGradientMiddle also
            // reads this entry, so the pressed menu item follows these two inputs as well.
            rgbTable[KnownColors.ImageMarginRevealedGradientMiddle] = Color.FromArgb(255,
                                (int)((((int)iImageMarginRevealedGradientBegin & 0x00FF0000) >> 16) + (((int)iImageMarginRevealedGradientEnd & 0x00FF0000) >> 16)) / 2,
                                (int)((((int)iImageMarginRevealedGradientBegin & 0x0000FF00) >> 8) + (((int)iImageMarginRevealedGradientEnd & 0x0000FF00) >> 8)) / 2,
                                (int)((((int)iImageMarginRevealedGradientBegin & 0x000000FF) + ((int)iImageMarginRevealedGradientEnd & 0x000000FF)) / 2));

            rgbTable[KnownColors.ImageMarginRevealedGradientEnd] = Color.FromArgb((int)iImageMarginRevealedGradientEnd);

            //--------------  CHECK ===> Ankreuzen  ----------
            rgbTable[KnownColors.ButtonCheckedGradientBegin] = Color.FromArgb((int)iButtonCheckedGradientBegin);
            // Checked-button middle, averaged the same way. A Begin and End with identical RGB
            // give that same RGB at alpha 255.
            rgbTable[KnownColors.ButtonCheckedGradientMiddle] = Color.FromArgb(255,
                                (int)((((int)iButtonCheckedGradientBegin & 0x00FF0000) >> 16) + (((int)iButtonCheckedGradientEnd & 0x00FF0000) >> 16)) / 2,
                                (int)((((int)iButtonCheckedGradientBegin & 0x0000FF00) >> 8) + (((int)iButtonCheckedGradientEnd & 0x0000FF00) >> 8)) / 2,
                                (int)((((int)iButtonCheckedGradientBegin & 0x000000FF) + ((int)iButtonCheckedGradientEnd & 0x000000FF)) / 2));
            rgbTable[KnownColors.ButtonCheckedGradientEnd] = Color.FromArgb((int)iButtonCheckedGradientEnd);

            //-------------- MOUSE OVER (SELECTED) ===> Element mit Maus ausgewählt -> über Element gefahren, aber nicht gedrückt
            rgbTable[KnownColors.ButtonSelectedGradientBegin] = Color.FromArgb((int)iButtonSelectedGradientBegin);
            // Mouse-over middle, averaged like the others. The MenuItemSelectedGradient properties
            // read the Begin and End of this group, so these two inputs color hovered buttons and
            // hovered menu items alike.
            rgbTable[KnownColors.ButtonSelectedGradientMiddle] = Color.FromArgb(255,
                                (int)((((int)iButtonSelectedGradientBegin & 0x00FF0000) >> 16) + (((int)iButtonSelectedGradientEnd & 0x00FF0000) >> 16)) / 2,
                                (int)((((int)iButtonSelectedGradientBegin & 0x0000FF00) >> 8) + (((int)iButtonSelectedGradientEnd & 0x0000FF00) >> 8)) / 2,
                                (int)((((int)iButtonSelectedGradientBegin & 0x000000FF) + ((int)iButtonSelectedGradientEnd & 0x000000FF)) / 2));
            rgbTable[KnownColors.ButtonSelectedGradientEnd] = Color.FromArgb((int)iButtonSelectedGradientEnd);


            //-------------- 	The starting color of the gradient used when the button is pressed.
            rgbTable[KnownColors.ButtonPressedGradientBegin] = Color.FromArgb((int)iButtonPressedGradientBegin);
            // Pressed-button middle, computed from the same two parameters as the Begin and End
            // entries written around it. The order of these three writes therefore does not change
            // the result.
            rgbTable[KnownColors.ButtonPressedGradientMiddle] = Color.FromArgb(255,
                                (int)((((int)iButtonPressedGradientBegin & 0x00FF0000) >> 16) + (((int)iButtonPressedGradientEnd & 0x00FF0000) >> 16)) / 2,
                                (int)((((int)iButtonPressedGradientBegin & 0x0000FF00) >> 8) + (((int)iButtonPressedGradientEnd & 0x0000FF00) >> 8)) / 2,
                                (int)((((int)iButtonPressedGradientBegin & 0x000000FF) + ((int)iButtonPressedGradientEnd & 0x000000FF)) / 2));
            rgbTable[KnownColors.ButtonPressedGradientEnd] = Color.FromArgb((int)iButtonPressedGradientEnd);

            // Written last, but the order of writes does not matter here: each key is set once and
            // read only after the method returns.
            rgbTable[KnownColors.GripLight] = Color.FromArgb((int)iGripLight);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Each override fetches its entry through FromKnownColor on every read, so it returns
        /// whatever InitBMColors stored for that key.
        /// </summary>
        public override Color ButtonCheckedGradientBegin
        {
            get
            {
                return FromKnownColor(KnownColors.ButtonCheckedGradientBegin);
            }
        }

        public override Color ButtonCheckedGradientEnd
        {
            get
            {
                return FromKnownColor(KnownColors.ButtonCheckedGradientEnd);
            }
        }

        public override Color ButtonCheckedGradientMiddle
        {
            get
            {
                return FromKnownColor(KnownColors.ButtonCheckedGradientMiddle);
            }
        }

        /// <summary>
        /// ButtonSelectedBorder returns this same entry, so one input colors the border of both
        /// pressed and mouse-over buttons.
        /// </summary>
        public override Color ButtonPressedBorder
        {
            get
            {
                return FromKnownColor(KnownColors.ButtonPressedBorder);
            }
        }

        public override Color ButtonPressedGradientBegin
        {
            get
            {
                return FromKnownColor(KnownColors.ButtonPressedGradientBegin);
            }
        }

        public override Color ButtonPressedGradientEnd
        {
            get
            {
                return FromKnownColor(KnownColors.ButtonPressedGradientEnd);
            }
        }

        public override Color ButtonPressedGradientMiddle
        {
            get
            {
                return FromKnownColor(KnownColors.ButtonPressedGradientMiddle);
            }
        }

        /// <summary>
        /// Reads the ButtonPressedBorder entry; the table has no separate key for the selected
        /// border.
        /// </summary>
        public override Color ButtonSelectedBorder
        {
            get
            {
                return FromKnownColor(KnownColors.ButtonPressedBorder);
            }
        }

        public override Color ButtonSelectedGradientBegin
        {
            get
            {
                return FromKnownColor(KnownColors.ButtonSelectedGradientBegin);
            }
        }

        public override Color ButtonSelectedGradientEnd
        {
            get
            {
                return FromKnownColor(KnownColors.ButtonSelectedGradientEnd);
            }
        }

        public override Color ButtonSelectedGradientMiddle
        {
            get
            {
                return FromKnownColor(KnownColors.ButtonSelectedGradientMiddle);
            }
        }

        /// <summary>
        /// Comes straight from the iCheckBackground argument; the pressed and selected check
        /// backgrounds below use the mouse-over entry instead.
        /// </summary>
        public override Color CheckBackground
        {
            get
            {
                return FromKnownColor(KnownColors.CheckBackground);
            }
        }

        /// <summary>
        /// Shares the CheckBackgroundMouseOver entry with CheckSelectedBackground, so the pressed
        /// and hovered check states get the same color.
        /// </summary>
        public override Color CheckPressedBackground
        {
            get
            {
                return FromKnownColor(KnownColors.CheckBackgroundMouseOver);
            }
        }

        /// <summary>
        /// Same entry as CheckPressedBackground.
        /// </summary>
        public override Color CheckSelectedBackground
        {
            get
            {
                return FromKnownColor(KnownColors.CheckBackgroundMouseOver);
            }
        }


        /// <summary>
        /// Private accessor used by FromKnownColor. It returns the dictionary object itself, so any
        /// change made through it would alter what every property returns.
        /// </summary>
        private Dictionary<KnownColors, Color> ColorTable
        {
            get
            {
                return bmRGB; 
            }
        }

        public override Color GripDark
        {
            get
            {
                return FromKnownColor(KnownColors.GripDark);
            }
        }

        public override Color GripLight
        {
            get
            {
                return FromKnownColor(KnownColors.GripLight);
            }
        }

        /// <summary>
        /// The ToolStripGradient properties at the end of the class read these three ImageMargin
        /// entries too, so toolbars and the menu image margin share one gradient.
        /// </summary>
        public override Color ImageMarginGradientBegin
        {
            get
            {
                return FromKnownColor(KnownColors.ImageMarginGradientBegin);
            }
        }

        public override Color ImageMarginGradientEnd
        {
            get
            {
                return FromKnownColor(KnownColors.ImageMarginGradientEnd);
            }
        }

        public override Color ImageMarginGradientMiddle
        {
            get
            {
                return FromKnownColor(KnownColors.ImageMarginGradientMiddle);
            }
        }

        public override Color ImageMarginRevealedGradientBegin
        {
            get
            {
                return FromKnownColor(KnownColors.ImageMarginRevealedGradientBegin);
            }
        }

        public override Color ImageMarginRevealedGradientEnd
        {
            get
            {
                return FromKnownColor(KnownColors.ImageMarginRevealedGradientEnd);
            }
        }

        public override Color ImageMarginRevealedGradientMiddle
        {
            get
            {
                return FromKnownColor(KnownColors.ImageMarginRevealedGradientMiddle);
            }
        }

        public override Color MenuBorder
        {
            get
            {
                return FromKnownColor(KnownColors.MenuBorder);
            }
        }

        public override Color MenuItemBorder
        {
            get
            {
                return FromKnownColor(KnownColors.MenuItemBorder);
            }
        }

        public override Color MenuItemPressedGradientBegin
        {
            get
            {
                return FromKnownColor(KnownColors.MenuItemPressedGradientBegin);
            }
        }

        public override Color MenuItemPressedGradientEnd
        {
            get
            {
                return FromKnownColor(KnownColors.MenuItemPressedGradientEnd);
            }
        }

        /// <summary>
        /// Reads the averaged ImageMarginRevealed middle, since the table stores no middle entry
        /// for the pressed menu item gradient.
        /// </summary>
        public override Color MenuItemPressedGradientMiddle
        {
            get
            {
                return FromKnownColor(KnownColors.ImageMarginRevealedGradientMiddle);
            }
        }

        public override Color MenuItemSelected
        {
            get
            {
                return FromKnownColor(KnownColors.MenuItemSelected);
            }
        }

        /// <summary>
        /// Reuses the mouse-over button Begin color, so menu items and buttons share their hover
        /// gradient.
        /// </summary>
        public override Color MenuItemSelectedGradientBegin
        {
            get
            {
                return FromKnownColor(KnownColors.ButtonSelectedGradientBegin);
            }
        }

        /// <summary>
        /// Reuses the mouse-over button End color.
        /// </summary>
        public override Color MenuItemSelectedGradientEnd
        {
            get
            {
                return FromKnownColor(KnownColors.ButtonSelectedGradientEnd);
            }
        }

        /// <summary>
        /// RaftingContainerGradientBegin reads this same entry.
        /// </summary>
        public override Color MenuStripGradientBegin
        {
            get
            {
                return FromKnownColor(KnownColors.MenuStripGradientBegin);
            }
        }

        public override Color MenuStripGradientEnd
        {
            get
            {
                return FromKnownColor(KnownColors.MenuStripGradientEnd);
            }
        }

        public override Color OverflowButtonGradientBegin
        {
            get
            {
                return FromKnownColor(KnownColors.OverflowButtonGradientBegin);
            }
        }

        public override Color OverflowButtonGradientEnd
        {
            get
            {
                return FromKnownColor(KnownColors.OverflowButtonGradientEnd);
            }
        }

        public override Color OverflowButtonGradientMiddle
        {
            get
            {
                return FromKnownColor(KnownColors.OverflowButtonGradientMiddle);
            }
        }

        /// <summary>
        /// Rafting containers take the menu strip gradient Begin color, because they have no key of
        /// their own.
        /// </summary>
        public override Color RaftingContainerGradientBegin
        {
            get
            {
                return FromKnownColor(KnownColors.MenuStripGradientBegin);
            }
        }

        /// <summary>
        /// Menu strip gradient End color, the same value MenuStripGradientEnd returns.
        /// </summary>
        public override Color RaftingContainerGradientEnd
        {
            get
            {
                return FromKnownColor(KnownColors.MenuStripGradientEnd);
            }
        }

        public override Color SeparatorDark
        {
            get
            {
                return FromKnownColor(KnownColors.SeparatorDark);
            }
        }

        public override Color SeparatorLight
        {
            get
            {
                return FromKnownColor(KnownColors.SeparatorLight);
            }
        }

        public override Color ToolStripBorder
        {
            get
            {
                return FromKnownColor(KnownColors.ToolStripBorder);
            }
        }
        public override Color ToolStripDropDownBackground
        {
            get
            {
                return FromKnownColor(KnownColors.ToolStripDropDownBackground);
            }
        }
        /// <summary>
        /// The toolbar background gradient is the image margin gradient, so changing
        /// iImageMarginGradientBegin changes both.
        /// </summary>
        public override Color ToolStripGradientBegin
        {
            get
            {
                return FromKnownColor(KnownColors.ImageMarginGradientBegin);
            }
        }
        /// <summary>
        /// Image margin End color, shared with the toolbar.
        /// </summary>
        public override Color ToolStripGradientEnd
        {
            get
            {
                return FromKnownColor(KnownColors.ImageMarginGradientEnd);
            }
        }
        /// <summary>
        /// The averaged image margin middle from InitBMColors, shared with
        /// ImageMarginGradientMiddle.
        /// </summary>
        public override Color ToolStripGradientMiddle
        {
            get
            {
                return FromKnownColor(KnownColors.ImageMarginGradientMiddle);
            }
        }
        #endregion

    }
}
