/*
 * Lets the player pick which manto layer receives a given decoration. The list holds a header
 * item, one cell per activated manto and a trailing blank row. Clicking a cell scrolls it toward
 * the centre and previews the decoration on it. When scrolling ends, a confirm dialog opens:
 * confirming sends the assignment and locks the list, and cancelling restores the cell.
 * decorationData must be set before Reload, which attaches the click and scroll handlers that
 * OnDestroy later removes.
 */
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;

namespace SetDecorationUI
{
    public class SetDecorationNode : GComponent
    {
        public const string URL = "ui://69ohh5h6mo5g2";

        public GList mantoList;
        public GButton closeButton;

        /// <summary>
        /// The owning window. Its BackgroundAlpha is restored on the modal layer when the confirm
        /// dialog closes.
        /// </summary>
        public SetDecorationWindow window;
        public DecorationData decorationData;
        private DecorationConfig _decorationConfig;

        private List<MantoData> _mantoDatas;
        /// <summary>
        /// The cell awaiting confirmation. A click sets it, and a successful SureEvent or a
        /// CancelEvent clears it.
        /// </summary>
        private SetDecorationMantoCellNode selectedNode;

        public static SetDecorationNode CreateInstance()
        {
            return (SetDecorationNode)UIPackage.CreateObject("SetDecorationUI", "SetDecorationNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            mantoList = (GList)this.GetChildAt(3);
            closeButton = (GButton)this.GetChildAt(5);
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            this.Awake();
        }

        private void Awake()
        {
            mantoList.scrollItemToViewOnClick = false;
            mantoList.itemProvider = ListItemProvider;
            mantoList.itemRenderer = ListItemRenderer;
        }

        public void Reload()
        {
            this._decorationConfig = DataHandler<DecorationDataHandler>.Instance.GetConfigData(this.decorationData.ConfigId);

            // The handlers are attached here rather than in Awake and are removed in OnDestroy.
            this.mantoList.onClickItem.Add(this.MantoBtnEvent);
            this.mantoList.scrollPane.onScrollEnd.Add(this.ScrollEndEvent);

            ReloadList();
        }

        private void ReloadList()
        {
            _mantoDatas = DataHandler<MantoDataHandler>.Instance.ActivatedMantoDatas;
            // Two extra items surround the data: a header at index 0 and a blank row at the end.
            // Example: 3 mantos give 5 items, indexes 1 to 3 map to data 0 to 2, and index 4 is
            // the blank row.
            this.mantoList.numItems = _mantoDatas.Count + 2;
        }

        private void OnDestroy()
        {
            this.mantoList.onClickItem.Remove(this.MantoBtnEvent);
            this.mantoList.scrollPane.onScrollEnd.Remove(this.ScrollEndEvent);

            this._mantoDatas = null;
            this.selectedNode = null;
            this.decorationData = null;
        }

        string ListItemProvider(int index)
        {
            if (index == 0)
            {
                return "ui://69ohh5h6p8c64";
            }
            // 添加一行空白
            if (index == _mantoDatas.Count + 1)
            {
                return "ui://i5c3g3lsdgef1q";
            }
            return "ui://69ohh5h67yzp3";
        }

        void ListItemRenderer(int index, GObject obj)
        {
            if(index == 0)
            { 
            }
            else if(index == _mantoDatas.Count + 1)
            {
                EducationUI.MantoBottomNode cell = obj as EducationUI.MantoBottomNode;
                cell.touchable = false;
            }
            else
            {
                SetDecorationMantoCellNode cell = obj as SetDecorationMantoCellNode;
                cell.DecorationData = this.decorationData;
                // index - 1 skips the header item.
                cell.MantoData = _mantoDatas.objectValue<MantoData>(index - 1);
            }
        }

        void MantoBtnEvent(EventContext context)
        {
            // Input is blocked until ScrollEndEvent runs. It is restored at once when the clicked
            // item is not a manto cell.
            this.touchable = false;
            // Every current cell is reloaded first, so a preview left on a previously picked cell
            // is cleared.
            foreach (GObject child in this.mantoList.GetChildren())
            {
                SetDecorationMantoCellNode cell = child as SetDecorationMantoCellNode;
                if (!cell.isNull())
                {
                    cell.Reload();
                }
            }

            selectedNode = context.data as SetDecorationMantoCellNode;
            if (this.selectedNode != null)
            {
                // posY is the scroll offset that centres the cell. Example: cell y 600, height 200
                // and list height 800 give 600 + 100 - 400 = 300. A cell at y 200 would give -100,
                // so the next check pins it to 0.
                float posY = selectedNode.position.y + selectedNode.height / 2 - mantoList.height / 2;
                if (selectedNode.position.y < mantoList.height / 2 - selectedNode.height / 2)
                { 
                    posY = 0;
                }

                // When the list already sits within 0.1 of that offset, ScrollEndEvent is called
                // directly instead of scrolling.
                if (Mathf.Abs(posY -  mantoList.scrollPane.posY) <= Mathf.Abs(0.1f))
                {
                    this.ScrollEndEvent();
                }
                else
                { 
                    this.mantoList.scrollPane.SetPosY(posY, true);
                }
            }
            else
            {
                this.touchable = true;
            }
        }

        void ScrollEndEvent()
        {
            this.touchable = true;
            if (this.selectedNode.isNull())
            {
                return;
            }

            // The bottom edge of the selected cell in this node's coordinates, used to place the
            // confirm dialog.
            float posY = selectedNode.TransformPoint(Vector2.zero, this).y + selectedNode.height;
            string yWord = Common.LocalizedStringForKey("place at this layer?");

            CommonUI.AlertConfirmWindow window = new CommonUI.AlertConfirmWindow(yWord, posY, SureEvent, CancelEvent);
            window.BackgroundAlpha = 0;

            SingletonData<PopupManager>.Instance.ShowWindow(window);

            // The decoration is previewed on the cell before the player confirms; the Reload in
            // CancelEvent undoes this preview.
            this.selectedNode.decorationTipsLabel.visible = false;
            this.selectedNode.placeMask.visible = false;

            if (this._decorationConfig.HasEft == true)
            {
                this.selectedNode.decorationAniGraph.visible = true;

                string aniName = string.Format("eft_dec_{0}", _decorationConfig.Id);
                this.selectedNode._decorationSa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph(aniName, 2, selectedNode.decorationAniGraph);
                this.selectedNode._decorationSa.setAnimationForTrack(0, "dec1", true, 0);
            }
            else
            {
                this.selectedNode.decorationAniGraph.visible = false;

                this.selectedNode.mantoDecoration.url = this._decorationConfig.BackGroundUrl;
            }

            ForemanData foremanData = DataHandler<ForemanDataHandler>.Instance.GetForemanByMantoId(this.selectedNode.MantoData.id);
            // The rate text changes only when a foreman is assigned, and it uses the same formula
            // as the cell's own Reload.
            if (foremanData.isNull() == false)
            {
                float value = foremanData.ActiveAbilitySkillCountInHour * _decorationConfig.OreSpeedRate;
                selectedNode.oreNode.title = string.Format("{0}/{1} [color=#FFFF00]+{2}[/color]", value.toMPString(), Common.LocalizedStringForKey("H"), _decorationConfig.ShowSpeedupRate);
            }

            // 娇正
            window.onRemovedFromStage.Add(() => {
                // The alpha comes from the owning SetDecorationWindow field, not from the confirm
                // window created above, whose background alpha was set to 0.
                GRoot.inst.modalLayer.alpha = this.window.BackgroundAlpha;
            });
        }

        void SureEvent()
        {
            if (this.selectedNode == null)
            {
                Debug.LogWarning("SureEvent selectedNode is null");
                return;
            }

            // The manto id comes from the cell, and the decoration id comes from the
            // DecorationData that ListItemRenderer gave the cell.
            ServerErrorCode errorCode = DataHandler<DecorationDataHandler>.Instance.WebAssignDecoration(this.selectedNode.MantoData.id, this.selectedNode.DecorationData.Id);

            if (errorCode == ServerErrorCode.NoError)
            {
                // On success every item, whether a manto cell or not, is made untouchable, so no
                // further layer can be picked from this list.
                this.selectedNode = null;
                foreach (GObject child in this.mantoList.GetChildren())
                {
                    SetDecorationMantoCellNode cell = child as SetDecorationMantoCellNode;
                    if (!cell.isNull())
                    {
                        cell.afterConfirm();
                    }
                    child.touchable = false;
                }
            }
            else
            {
                // On failure selectedNode is kept and the error code is handed to PopupManager.
                PopupManager.ProcessErrorCode(errorCode);
            }
        }

        void CancelEvent()
        {
            if (this.selectedNode == null)
            {
                Debug.LogWarning("CancelEvent selectedNode is null");
                return;
            }

            // Reload rebuilds the cell from its MantoData, which drops the preview drawn in
            // ScrollEndEvent.
            this.selectedNode.Reload();
            this.selectedNode.selected = false;
            this.selectedNode = null;
        }

        public SetDecorationMantoCellNode getMantoCellNode(int index)
        {
            // The index counts list children, including the header item. The method returns null
            // past the end, or for a child that is not a manto cell.
            GObject[] items = this.mantoList.GetChildren();
            if (index >= items.Length)
            {
                return null;
            }
            return items[index] as SetDecorationMantoCellNode;
        }

        public override void Dispose()
        {
            // Handlers and references are released before base.Dispose tears down the children.
            OnDestroy();

            base.Dispose();
        }
    }
}
