using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.CoreType.PO;
using Xunit;

namespace Tests.CoreType
{
    public class ViewTests
    {
        private static ViewInfor View(string name, int divisions, params int[] cameraIds)
        {
            var view = new ViewInfor { ViewName = name, Style = "2x2", DivisionNum = divisions, PlayType = PlayType.TVWall, ViewType = ViewType.Sequence };
            for (int i = 0; i < cameraIds.Length; i++)
                view.UpdateView(new ViewCellInfor { Index = i, CameraId = cameraIds[i], ServerId = "nvr1" });
            return view;
        }

        [Fact]
        public void ViewCloneIsADeepCopyThatComparesEqualUntilACellChanges()
        {
            ViewInfor view = View("Lobby", 4, 1, 2);
            var copy = (ViewInfor)view.Clone();

            Assert.NotSame(view.ViewCells, copy.ViewCells);
            Assert.True(view.EqualsEx(copy));
            Assert.Equal(PlayType.TVWALL, copy.PlayType);
            Assert.Equal(ViewType.Sequence, copy.ViewType);

            // UpdateView replaces the cell with the same index and appends a new index.
            copy.UpdateView(new ViewCellInfor { Index = 1, CameraId = 7, ServerId = "nvr1" });
            copy.UpdateView(new ViewCellInfor { Index = 2, CameraId = 8, ServerId = "nvr1" });
            Assert.Equal(new[] { 1, 7, 8 }, copy.ViewCells.ConvertAll(c => c.CameraId).ToArray());
            Assert.Equal(2, view.ViewCells.Count);
            Assert.False(view.EqualsEx(copy));
        }

        [Fact]
        public void SequenceClonesItsViewsAndStepsThroughThemInTurn()
        {
            var sequence = new ViewSequenceInfor { SequenceName = "Tour" };
            sequence.Views.Add(View("A", 4, 1));
            sequence.Views.Add(View("B", 9, 2));
            sequence.Views.Add(View("C", 1, 3));

            var copy = (ViewSequenceInfor)sequence.Clone();
            Assert.Equal("Tour", copy.SequenceName);
            Assert.NotSame(sequence.Views[1], copy.Views[1]);
            Assert.Equal("B", copy.Views[1].ViewName);

            Assert.Equal("B", sequence.GetNextView(0).ViewName);
            Assert.Equal("A", sequence.GetNextView(2).ViewName);
            Assert.Equal(9, sequence.GetMaximumDivisionNum());
        }
    }
}
