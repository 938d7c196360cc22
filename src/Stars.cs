/*
 * When the player's collider first enters its trigger, each star adds the starScore entry picked
 * by its score type through PlayerController.AddScore, posts a voice notification and hides its
 * sprite. Types other than STAR_ also post TOBEQUIKE. IsUsed blocks a second award from a repeated
 * collision.
 */
using UnityEngine;

//场景中的星星类
public class Stars : MonoBehaviour {
    //星星的种类   不同的星星类型效果不同
    public RunProject.StarType mystar;

    //是否已经使用
    //用一个标志 避免碰撞两次的时候
    public bool IsUsed = false;

    //星星的初始位置
    public Vector3 startPos;

    //星星类型分数
    public RunProject.StarScore myScore;

    // Use this for initialization
    void Awake() {
        // Every type except STAR_Big records its placed local position, which FlyState.Exit
        // restores.
        if (mystar != RunProject.StarType.STAR_Big) {
            startPos = transform.localPosition;
        }
    }

    // Update is called once per frame
    void Update() {

    }

    //触发器
    void OnTriggerEnter2D(Collider2D other) {
        //跟玩家碰撞会触发
        RunProject.Player player = other.GetComponent<RunProject.Player>();

        if (player != null && IsUsed == false) {
            //金星星消除掉特殊星的作用
            if (mystar != RunProject.StarType.STAR_) {
                NotificationCenter.DefaultCenter().PostNotification(this, RunProject.EventStr.TOBEQUIKE);
            }

            //这里加入增加分数的代码
            int score = PlayerController.Instance.starScore[(int)myScore];
            PlayerController.Instance.AddScore(score);
            NotificationCenter.DefaultCenter().PostNotification(this, "PlayVoice");
            GetComponent<SpriteRenderer>().enabled = false;
            IsUsed = true;
        }
    }
}
