using System;

namespace SyreVik.UI
{
    /// <summary>
    /// A cell of the stage list: shows one stage and reports its click.
    /// </summary>
    public class UIStageItemCell : UIItemCell
    {
        /// <summary>
        /// Shows the stage's number and enemy.
        /// </summary>
        public tk2dTextMesh Label;

        // The stage shown.
        private StageData mData;

        /// <summary>
        /// Raised with the stage when the cell is clicked.
        /// </summary>
        public event Action<StageData> OnItemClicked;

        /// <summary>
        /// Shows inData; a click then reports it.
        /// </summary>
        public void SetData(StageData inData)
        {
            mData = inData;
            UICommon.SetLabel(Label, (inData.Index + 1) + " " + inData.Enemy);
        }

        /// <summary>
        /// The cell's button handler.
        /// </summary>
        private void OnClick()
        {
            if (OnItemClicked != null)
            {
                OnItemClicked(mData);
            }
        }
    }
}
