/*
 * Drag-to-cast handling for a hand card. A drag proceeds only when the cost shown on the card is
 * at most player 1's mana; it then pauses the battle and spawns a targeting plane sized from the
 * card config. While dragging, the card follows the pointer, and the plane follows it in the
 * world, snapped by PosPanle. Above a height line the plane is shown instead of the small card. On
 * release above the line, the hand card with this Uid is sent as CastSkill with the plane's
 * position; below it the hand is re-sorted, and the plane is destroyed either way.
 */
using UnityEngine;
using UnityEngine.EventSystems;


namespace WELRINOR
{
	public class DragableCard : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

        public Transform HandlePlane;
        Transform CubeTransform;
        public int CfgId;
        public int Uid;
		int PlaneMove_X;
		int PlaneMove_Z;
        public Transform smallCard;

		float Height;
		Vector3 currPosition;
		Vector3 newPosition;

        public void OnBeginDrag(PointerEventData eventData)
		{
			Height = Screen.height;
			// The cost is parsed from the card's displayed text and checked again in OnDrag and
			// OnEndDrag against the mana at that moment.
			if (int.Parse(GetComponent<CardItem>().Cost.text) <= Game.C_TempData.Battle.List_Player[1].M_Mana)
			{
                //暂停游戏
                Game.C_TempData.Battle.Pause = true;
                CubeTransform = Instantiate(HandlePlane);
				Cfg_Card data = Game.C_CfgData.DataCfg_Card [CfgId];
				// The plane's footprint comes from config, and its height is fixed at 0.1.
				CubeTransform.localScale = new Vector3 (data.Plane_X, 0.1f, data.Plane_Z);
				PlaneMove_X = data.PlaneMove_X;
				PlaneMove_Z = data.PlaneMove_Z;
				
				SetDraggedPosition (eventData);
				smallCard.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
				smallCard.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0);
			}

        }
        public void OnDrag(PointerEventData eventData)
		{	
			if (int.Parse(GetComponent<CardItem>().Cost.text) <= Game.C_TempData.Battle.List_Player[1].M_Mana)
            { 
            if (CubeTransform != null)
            {
                SetDraggedPosition(eventData);
				// The line sits at 320/1080 of the screen height, e.g. 320 px on a 1080 px screen
				// or about 213 px on a 720 px one.
				if (Input.mousePosition.y > Height * 320 / 1080)
				{
					CubeTransform.gameObject.SetActive(true);
					smallCard.gameObject.SetActive(false);
				} else
				{
					smallCard.gameObject.SetActive(true);
					CubeTransform.gameObject.SetActive(false);
				}
            }
			}
        }
        public void OnEndDrag(PointerEventData eventData)
		{
			if (int.Parse(GetComponent<CardItem>().Cost.text) <= Game.C_TempData.Battle.List_Player[1].M_Mana)
				{
                // Pause stays on once the battle has ended.
                if (!Game.C_TempData.Battle.GameEnd)
                {
                    //恢复游戏
                    Game.C_TempData.Battle.Pause = false;
				}
				if (Input.mousePosition.y > Height * 320 / 1080)
				{

					BattleCardIniData battleCardIniData = new BattleCardIniData();
					if (CubeTransform != null)
					{
						// Replaces the empty record with the hand card found by Uid and stamps the
						// snapped plane position on it as the cast target.
						battleCardIniData = Game.C_TempData.Battle.List_Player[1].Cards_Hand_Uid(Uid);
						battleCardIniData.pos = CubeTransform.position;
						Game.C_MsgEvent.SendMessage (Enum_EvenKey.Player, new KeyValuesUpdate ("CastSkill", battleCardIniData));

					} 
				} else
				{
					//取消释放
					Game.C_MsgEvent.SendMessage(Enum_EvenKey.UICard, new KeyValuesUpdate("CardSort", 0));
				}
                if (CubeTransform != null)
                {
                    Destroy(CubeTransform.gameObject);
                }
            }else{
				// Not enough mana: shows localization text 1001 instead.
				Game.C_MsgEvent.SendMessage (Enum_EvenKey.UI, new KeyValuesUpdate ("ShowText",1001));
				Debug.Log ("水晶不足");
			}
        }
		private void SetDraggedPosition(PointerEventData eventData)
        {
            RectTransform dragRectTransform = gameObject.GetComponent<RectTransform>();
            Vector3 globalMousePos;
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(dragRectTransform, eventData.position, eventData.pressEventCamera, out globalMousePos))
            {
                dragRectTransform.position = globalMousePos;
            }
			// Keeps the plane's current screen depth and swaps in the mouse x and y, so the
			// converted world point lies under the pointer at the plane's distance from the
			// camera.
			currPosition =  Camera.main.WorldToScreenPoint(CubeTransform.position);
			currPosition = new Vector3(Input.mousePosition.x,Input.mousePosition.y,currPosition.z);
			newPosition = Camera.main.ScreenToWorldPoint(currPosition);
			CubeTransform.position = PosPanle(newPosition);
        }
		private Vector3 PosPanle(Vector3 pos)
		{
			Vector3 Pos = new Vector3();
			// X is shifted by -1 before the rules below. PlaneMove_X 1 pins it to 0, 2 caps it at
			// -3, 3 caps it at 0, and other values leave it as is.
			float X = pos.x-1;
			float Z = pos.z;
			float temp;
			float minplayerFootZone = 0;
			float maxplayerFootZone = 5;
			switch (PlaneMove_X)
			{
			case 1:
				X = 0;
				break;
			case 2:
				X = Mathf.Min(-3,X);
				break;
			case 3:
				X = Mathf.Min(0,X);
				break;
			
			}
			// PlaneMove_Z -1 fixes Z at 2.5. Mode 1 rounds to a whole row in 0..5 (6.3 becomes 5).
			// Mode 2 snaps to half rows in 0.5..4.5 (2.1 gives Round(2.6)-0.5 = 2.5). Mode 3
			// rounds within 1..4, mode 4 clamps to 1..4 without rounding, and any other value
			// keeps Z.
			switch (PlaneMove_Z)
			{
			case -1:
				Z = 2.5f;
				break;
			case 1:
				temp = (int)Mathf.Round (Z);
				Z = Mathf.Min ( Mathf.Max(temp,minplayerFootZone),maxplayerFootZone);
				break;
			case 2:
				temp = (int)Mathf.Round (Z+0.5f)-0.5f;
				minplayerFootZone += 0.5f;
				maxplayerFootZone -= 0.5f;
				Z = Mathf.Min ( Mathf.Max(temp,minplayerFootZone),maxplayerFootZone);
				break;
			case 3:
				temp = (int)Mathf.Round (Z);
				minplayerFootZone += 1;
				maxplayerFootZone -= 1;
				Z = Mathf.Min ( Mathf.Max(temp,minplayerFootZone),maxplayerFootZone);
				break;
			case 4:
				temp = Z;
				minplayerFootZone += 1;
				maxplayerFootZone -= 1;
				Z = Mathf.Min ( Mathf.Max(temp,minplayerFootZone),maxplayerFootZone);
				break;
			}
			Pos.x = X;
			Pos.z = Z;
			// The plane always sits at y 0.
			Pos.y = 0;
			return Pos;
		}
    }
}
