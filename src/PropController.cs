using UnityEngine;
//道具
public class PropController : MonoBehaviour {
    //需要改动的数据 记录时间，和状态的存储
    public RunProject.PropData pPropData;

    void Start() {
    }

    void OnTriggerEnter2D(Collider2D other) {
        GuidePlayer player = other.GetComponent<GuidePlayer>();
        // In the guide scene the prop disappears and shows the prop button instead of firing an
        // event.
        if (player != null) {
            Guide.instance.ShowPropBtn();
            gameObject.SetActive(false);
        }
        RunProject.Player rPlayer = other.GetComponent<RunProject.Player>();
        if (rPlayer != null && GetComponent<SpriteRenderer>().enabled) {
            //发射获得道具的通知
            NotificationCenter.DefaultCenter().PostNotification(this, RunProject.EventStr.GETPROP, pPropData);
            // Only the sprite is hidden; a hidden prop gives nothing until its segment is reused.
            GetComponent<SpriteRenderer>().enabled = false;
        }
    }
}
