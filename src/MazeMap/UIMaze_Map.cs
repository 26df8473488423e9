/*
 * Builds the maze map screen when a "MazeIni" UI message arrives with a MazeMapData payload. It
 * stretches the background vertically by the layer count and scales the node and dot canvases by
 * the inverse, so their children keep their shape. It then sets the scrollbar to the current
 * layer, creates one node per non-null grid cell, and lays seven dots along each link to an opened
 * tile. Nodes and dots both map grid coordinates to X*200+200 and Y*200+100, so those formulas
 * must change together. ClosedMaze is the only code here that removes what was built, and the
 * enter button loads scene index 1.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace WELRINOR
{
    public class UIMaze_Map : BaseUIForm
    {
        [SerializeField]
        private Transform m_MazeAreaInstanceCanvas, m_MazeBgCanvas;
        [SerializeField]
        private Scrollbar m_MazeMapBar;
        [SerializeField]
        private Transform m_MazeAreaPointCanvas, m_MazeArea, m_MazeAreaPoint;
        [SerializeField]
        private Sprite[] m_MazeAreaImage;


        /// <summary>
        /// Both builders read the same payload cast to MazeMapData, so any other value sent under
        /// the "MazeIni" key throws an InvalidCastException.
        /// </summary>
        private void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.Normal;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.HideOther;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;
            Game.C_Localization.AllBulitText(gameObject, null);

            RigisterButtonObjectEvent("btn_Enter", p =>
            {
                Game.C_Scene.LoadScene(1);
            });

            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.UI, p =>
            {
                if (p.Key == "MazeIni")
                {
                    CreateAllMazeArea((MazeMapData)p.Values);
                    CreateMazeAreaPoint((MazeMapData)p.Values);
                }
            });
        }

        private void CreateAllMazeArea(MazeMapData mazeMapData)
        {
            //修改迷宫界面大小
            float bgScale = mazeMapData.MapMaxLayer / 20f;
            // Example: with MapMaxLayer = 40, bgScale is 2, the background is twice as tall, and
            // both child canvases get Y scale 0.5, so the nodes and dots on them are not
            // stretched.
            m_MazeBgCanvas.GetComponent<RectTransform>().localScale = new Vector3(1, bgScale, 1);
            //反向对等修改迷宫区域大小
            m_MazeAreaInstanceCanvas.GetComponent<RectTransform>().localScale = new Vector3(1, 1 / bgScale, 1);
            m_MazeAreaPointCanvas.GetComponent<RectTransform>().localScale = new Vector3(1, 1 / bgScale, 1);
            //修改滑动条数值
            float val = mazeMapData.NowLayer / (mazeMapData.MapMaxLayer - 1f);
            m_MazeMapBar.GetComponent<Scrollbar>().value = val;
            // The outer index is the tile X and the inner index is the tile Y, matching the [X][Y]
            // lookup in CreateMazeAreaPoint; null entries are empty cells and get no node.
            for (int i = 0; i < mazeMapData.Array_MazeArea.Length; i++)
            {
                for (int j = 0; j < mazeMapData.Array_MazeArea[i].Length; j++)
                {
                    if (mazeMapData.Array_MazeArea[i][j] != null)
                    {
                        CreateMazeAreaItem(mazeMapData.Array_MazeArea[i][j]);
                    }
                }
            }
        }

        /// <summary>
        /// The node's look is derived from AreaState and AreaType in separate steps, and the Boss
        /// branch at the end overrides the position and scale set earlier.
        /// </summary>
        private void CreateMazeAreaItem(MazeArea mazeArea)
        {
            Transform thisArea = Instantiate(m_MazeArea);
            thisArea.SetParent(m_MazeAreaInstanceCanvas);
            RectTransform thisAreaRect = thisArea.GetComponent<RectTransform>();

            // Example: tile (2, 3) lands at local position (600, 700).
            int posX = mazeArea.Tile.X * 200 + 200;
            int posY = mazeArea.Tile.Y * 200 + 100;

            thisAreaRect.localPosition = new Vector3(posX, posY, 0);

            if (mazeArea.AreaState == MazeAreaState.Disable)
            {
                thisAreaRect.localScale = new Vector3(.5f, .5f, 1);
            }
            else
            {
                thisAreaRect.localScale = new Vector3(1, 1, 1);
            }
            //创建区域的图片
            Image image = thisArea.GetComponent<Image>();
            //创建区域的位置
            thisArea.GetComponent<UIMazeAreaItem>().areaItemMazeTile = new MazeTile(mazeArea.Tile.X, mazeArea.Tile.Y);
            //按钮设置
            Button thisAreaButton = thisArea.GetComponent<Button>();
            if (mazeArea.AreaState == MazeAreaState.Disable || mazeArea.AreaState == MazeAreaState.Finish)
            {
                thisAreaButton.interactable = false;
            }
            else
            {
                thisAreaButton.interactable = true;
            }
            //帧动画设置
            TweenScale tweenScale = thisArea.GetComponent<TweenScale>();
            // Only Activate nodes receive raycasts. Boss nodes are left with whatever TweenScale
            // state the prefab has, so the pulse only applies to non-boss active nodes.
            if (mazeArea.AreaState == MazeAreaState.Activate)
            {
                if (mazeArea.AreaType != MazeAreaType.Boss)
                {
                    tweenScale.enabled = true;
                }
                image.raycastTarget = true;
            }
            else
            {
                tweenScale.enabled = false;
                image.raycastTarget = false;
            }
            //完成进度设置
            Transform finishTransform = thisArea.GetComponent<UIMazeAreaItem>().finish;
            if (mazeArea.AreaState == MazeAreaState.Finish)
            {
                finishTransform.gameObject.SetActive(true);
                RectTransform finishRect = finishTransform.GetComponent<RectTransform>();
                // The finish marker gets a new random tilt between 0 and 180 degrees every time
                // the map is built.
                finishRect.eulerAngles = new Vector3(0, 0, Random.Range(0f, 180f));
            }
            else
            {
                finishTransform.gameObject.SetActive(false);
            }

            //显示效果
            if (mazeArea.AreaState == MazeAreaState.Disable || mazeArea.AreaType == MazeAreaType.Boss)
            {
                // Disabled and Boss nodes show the sprite's own colours, while every other node is
                // tinted black.
                image.color = new Color(1, 1, 1, 1);
            }
            else
            {
                image.color = new Color(0, 0, 0, 1);
            }
            // The sprite is picked by the numeric value of AreaType, so m_MazeAreaImage needs one
            // entry per type, in enum order.
            image.sprite = m_MazeAreaImage[(int)mazeArea.AreaType];

            if (mazeArea.AreaType == MazeAreaType.Boss)
            {
                image.SetNativeSize();
                // Boss nodes keep their sprite's native size, sit 100 units higher and are reset
                // to full scale, even when disabled.
                thisAreaRect.localPosition = new Vector3(posX, posY + 100, 0);
                thisAreaRect.localScale = new Vector3(1, 1, 1);
            }
        }

        /// <summary>
        /// Each OpenTileArea entry is a link from this area to another cell. A dotted line is drawn
        /// per link, and links listed by both ends are drawn twice.
        /// </summary>
        private void CreateMazeAreaPoint(MazeMapData mazeMapData)
        {
            for (int i = 0; i < mazeMapData.Array_MazeArea.Length; i++)
            {
                for (int j = 0; j < mazeMapData.Array_MazeArea[i].Length; j++)
                {
                    if (mazeMapData.Array_MazeArea[i][j] != null)
                    {
                        MazeArea thisMazeArea = mazeMapData.Array_MazeArea[i][j];

                        for (int k = 0; k < thisMazeArea.OpenTileArea.Count; k++)
                        {
                            int toPosX = thisMazeArea.OpenTileArea[k].X * 200 + 200;
                            int toPosY = thisMazeArea.OpenTileArea[k].Y * 200 + 100;

                            // The target cell must be non-null, because its AreaState is read for
                            // the dot colour.
                            MazeArea openTileArea = mazeMapData.Array_MazeArea[thisMazeArea.OpenTileArea[k].X][thisMazeArea.OpenTileArea[k].Y];

                            int thisPosX = thisMazeArea.Tile.X * 200 + 200;
                            int thisPosY = thisMazeArea.Tile.Y * 200 + 100;

                            // Dots are placed at l/8 of the way for l = 1..7, which leaves out
                            // both endpoints. Example: from (200,100) to (400,300) the first dot
                            // is at (225,125). Integer division truncates each offset.
                            for (int l = 1; l < 8; l++)
                            {
                                Transform thisAreaPoint = Instantiate(m_MazeAreaPoint, m_MazeAreaInstanceCanvas);
                                // The dot is moved under the point canvas before its localPosition
                                // is set, so the position is relative to that canvas, and
                                // ClosedMaze's second loop removes it.
                                thisAreaPoint.SetParent(m_MazeAreaPointCanvas);
                                RectTransform thisAreaRect = thisAreaPoint.GetComponent<RectTransform>();
                                thisAreaRect.localPosition = new Vector3(thisPosX + l * (toPosX - thisPosX) / 8, thisPosY + l * (toPosY - thisPosY) / 8, 0);
                                Image image = thisAreaPoint.GetComponent<Image>();
                                if (thisMazeArea.AreaState == MazeAreaState.Finish && openTileArea.AreaState != MazeAreaState.Disable)
                                {
                                    // Dots on links leaving a finished area toward a cell that is
                                    // not disabled are drawn darker than all others.
                                    image.color = new Color(.1f, .1f, .1f, 1);
                                }
                                else
                                {
                                    image.color = new Color(.5f, .5f, .5f, 1);
                                }
                            }

                        }

                    }
                }
            }
        }

        public void ClosedMaze()
        {
            foreach (Transform item in m_MazeAreaInstanceCanvas)
            {
                // Destroy takes effect at the end of the frame, so the children are still present
                // for the rest of the current frame.
                Destroy(item.gameObject);
            }
            foreach (Transform item in m_MazeAreaPointCanvas)
            {
                Destroy(item.gameObject);
            }
            Debug.Log("关闭迷宫地图区域 ");
        }
    }
}
