/*
 * Draws a minimap for the current map, moves and rotates a player marker each frame to follow the
 * role, and turns clicks into auto-move targets. The map sprite is loaded asynchronously by the
 * current map id, and the image is resized to its native size. A click outside the map's rectangle
 * closes the minimap.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MipMap : MonoBehaviour, IPointerClickHandler {
    private Transform myPos;
    private RectTransform map;
    //与场景相对0点
    private Transform zero;
    // Start is called before the first frame update
    void Start() {
        myPos = transform.Find("Map/Zero/MyPos");
        map = transform.Find("Map").GetComponent<RectTransform>();
        zero = transform.Find("Map/Zero");

        GameEnvironment.GetInstance.LoadAsset<Sprite>("MipMap", Global.GetInstance.Fairyland.CurMapId.ToString(), obj => {
            var image = map.GetComponent<Image>();
            image.sprite = obj as Sprite;
            image.SetNativeSize();
        });
    }

    // Update is called once per frame
    void Update() {
        var role = RoleController.GetInstance;
        if(role != null) {
            // The role's PosX and PosY are used directly as the marker's offset from Zero.
            myPos.localPosition = new Vector3(role.PosX, role.PosY);
            // The marker's z rotation is the negated world yaw, so it turns the same way as the
            // role does on the screen.
            myPos.eulerAngles = new Vector3(0, 0, -role.transform.eulerAngles.y);
        }
    }

    //移动到点击的区域
    public void OnPointerClick(PointerEventData eventData) {
        // The bounds are the map's position plus or minus half its sizeDelta; for a map at x 500
        // with width 400, clicks from x 300 to 700 pass.
        if(eventData.position.x < map.position.x - map.sizeDelta.x * 0.5f || eventData.position.x > map.position.x + map.sizeDelta.x * 0.5f || eventData.position.y<map.position.y-map.sizeDelta.y*0.5f || eventData.position.y > map.position.y + map.sizeDelta.y * 0.5f) {
            Destroy(gameObject);
            return;
        }
        // The screen offset from Zero becomes the move target: screen x maps to world x, screen y
        // maps to world z, and y is set to 0.
        RoleController.GetInstance.StartAutomove(new Vector3(eventData.position.x - zero.position.x, 0, eventData.position.y - zero.position.y));
    }
}
