using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tests.AutoFocusTool
{
    /// <summary>
    /// The Manual tab: Set, Move, Restart, Save and the save offered on closing, run through the
    /// window and the camera and lens stand-in. The track bar runs from the range's top on the
    /// left to its start on the right.
    /// </summary>
    public class ManualFocusTests
    {
        /// <summary>Centre of a marker, in the track bar's coordinates.</summary>
        private static int Centre(FocusToolDriver t, string marker)
        {
            return t.X(marker) + t.Get<Control>(marker).Width / 2 - t.X("labTrackBar");
        }

        private static int BarWidth(FocusToolDriver t)
        {
            return t.Get<Control>("labTrackBar").Width;
        }

        [Fact]
        public void SetTakesTheReferenceAndDrawsTheMarkersAroundIt()
        {
            using (var t = new FocusToolDriver())
            {
                t.SetManual("1X", 20);
                Assert.InRange(Centre(t, "ptbOldFocusPiont"), BarWidth(t) / 2 - 1, BarWidth(t) / 2 + 1);
                Assert.Equal(t.X("ptbOldFocusPiont"), t.X("ptbPresetPiont"));
                Assert.Equal(BarWidth(t) - 2, Centre(t, "ptbCurrentPiont"));
            }
        }

        [Fact]
        public void MoveStepsTheLensAndTheCurrentMarker()
        {
            using (var t = new FocusToolDriver())
            {
                t.SetManual("1X", 20);
                int before = t.Reading();
                t.Type("tbManualSteps", "10");
                t.Click("btnReduceStep");
                double expected = BarWidth(t) - 10 * BarWidth(t) / 40.0;
                Assert.InRange(Centre(t, "ptbCurrentPiont"), expected - 1, expected + 1);
                Ui.PumpUntil(() => t.Current > before);
            }
        }

        [Fact]
        public void SetWithoutAnOffsetOrZoomLeavesThePanelUsable()
        {
            using (var t = new FocusToolDriver())
            {
                t.SetManual("1X", 20);
                t.Type("txbRange", "");
                t.Click("button1");
                Assert.Equal(new[] { "Success!", "input a number!" }, t.Messages);
                Assert.True(t.Get<Control>("pnlManual").Enabled);

                // No zoom chosen: the tool stays open and usable.
                t.Get<ComboBox>("cbzoom2").SelectedIndex = -1;
                t.Type("txbRange", "20");
                t.Click("button1");
                Assert.Equal(3, t.Messages.Count);
                Assert.True(t.Get<Control>("pnlManual").Enabled);
            }
        }

        /// <summary>The raise-step handler, which no button of the window calls yet: Move's opposite.</summary>
        [Fact]
        public void RaiseStepsTheLensAndTheMarkerBack()
        {
            using (var t = new FocusToolDriver())
            {
                MethodInfo raise = t.Form.GetType().GetMethod("btnRaiseStep_Click", BindingFlags.NonPublic | BindingFlags.Instance);
                t.SetManual("1X", 20);
                t.Type("tbManualSteps", "10");
                t.Click("btnReduceStep");
                int moved = t.Reading();
                t.Type("tbManualSteps", "4");
                raise.Invoke(t.Form, new object[] { null, EventArgs.Empty });
                double expected = BarWidth(t) - 6 * BarWidth(t) / 40.0;
                Assert.InRange(Centre(t, "ptbCurrentPiont"), expected - 1, expected + 1);
                Ui.PumpUntil(() => t.Current < moved);

                t.Type("tbManualSteps", "7");
                raise.Invoke(t.Form, new object[] { null, EventArgs.Empty });
                Assert.Equal("out of range !", t.Messages.Last());
                Assert.InRange(Centre(t, "ptbCurrentPiont"), expected - 1, expected + 1);
            }
        }

        [Fact]
        public void StepsOutsideTheRangeOrMissingAreRefused()
        {
            using (var t = new FocusToolDriver())
            {
                t.SetManual("1X", 20);
                t.Type("tbManualSteps", "0");
                t.Type("tbManualSteps", "41");
                t.Type("tbManualSteps", "");
                t.Click("btnReduceStep");
                t.Type("tbManualSteps", "30");
                t.Click("btnReduceStep");
                t.Click("btnReduceStep");

                Assert.Equal(new[] { "Success!", "Must be greater than 0!", "out of range!", "input a number !", "out of range !" }, t.Messages);
                double expected = BarWidth(t) - 30 * BarWidth(t) / 40.0;
                Assert.InRange(Centre(t, "ptbCurrentPiont"), expected - 1, expected + 1);
            }
        }

        [Fact]
        public void SetClampsTheRangeToTheMotorsEnds()
        {
            using (var t = new FocusToolDriver())
            {
                // 1X reference minus 400 is below 0: the range starts at 10 and ends at reference + 400.
                t.SetManual("1X", 400);
                int eeprom = t.Field("Eeprom");
                double expected = 400.0 * BarWidth(t) / (eeprom + 400 - 10);
                Assert.InRange(Centre(t, "ptbOldFocusPiont"), expected - 1, expected + 1);

                // 3X reference plus 300 passes the motor's 1500 steps: the range ends there.
                t.Get<ComboBox>("cbzoom2").SelectedItem = "3X";
                t.Type("txbRange", "300");
                t.Click("button1");
                eeprom = t.Field("Eeprom");
                expected = (1500.0 - eeprom) * BarWidth(t) / (1500 - (eeprom - 300));
                Assert.InRange(Centre(t, "ptbOldFocusPiont"), expected - 1, expected + 1);
            }
        }

        [Fact]
        public void RestartReturnsTheLensToTheRangeStart()
        {
            using (var t = new FocusToolDriver())
            {
                t.SetManual("1X", 20);
                t.Type("tbManualSteps", "10");
                t.Click("btnReduceStep");
                int moved = t.X("ptbCurrentPiont");
                int sharper = t.Reading();

                t.Click("btnReset");
                Assert.Equal("This action will  reset the point , continue ?", t.Messages[1]);
                Assert.Equal(moved, t.X("ptbPresetPiont"));
                Assert.Equal(BarWidth(t) - 2, Centre(t, "ptbCurrentPiont"));
                Ui.PumpUntil(() => t.Current < sharper);
            }
        }

        [Fact]
        public void SaveStoresTheMovedPointAsTheNewReference()
        {
            using (var t = new FocusToolDriver())
            {
                t.SetManual("1X", 20);
                int eeprom = t.Field("Eeprom");
                t.Type("tbManualSteps", "10");
                t.Click("btnReduceStep");
                t.Click("btnSave");
                Assert.Equal(new[] { "Success!", "Save current piont ?", "Save success" }, t.Messages);
                Assert.Equal(t.X("ptbCurrentPiont"), t.X("ptbOldFocusPiont"));

                t.Click("button1");
                Assert.Equal(eeprom - 10, t.Field("Eeprom"));
            }
        }

        [Fact]
        public void ClosingWithAnUnsavedPointOffersToSaveIt()
        {
            int eeprom;
            using (var t = new FocusToolDriver())
            {
                t.SetManual("1X", 20);
                eeprom = t.Field("Eeprom");
                t.Type("tbManualSteps", "10");
                t.Click("btnReduceStep");
                t.Form.Close();
                Assert.Equal(new[] { "Success!", "Save the current point ?", "Save Success !" }, t.Messages);
            }
            using (var t = new FocusToolDriver())
            {
                t.SetManual("1X", 20);
                Assert.Equal(eeprom - 10, t.Field("Eeprom"));
            }
        }
    }
}
