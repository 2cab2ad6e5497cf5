/*
 * Trigger component that reacts only when an object on the player layer enters it. Depending on
 * the interaction type set in the inspector, it either queues a text dialog on the game panel or
 * hands a voice clip to the panel to play. The panel is reached through its static instance, so it
 * must exist before any trigger fires.
 */
using UnityEngine;

public class UserInteraction : MonoBehaviour
{


    [CNName("交互类型")]
    public InteractContent interactType;
    [CNName("交互文字内容")]
    public string userDialog;
    [CNName("交互文字时间")]
    public float DialogTime;

    [CNName("交互音频")]
    public AudioClip dialogVoice;

    public DialogPos dialogpos;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.layer == ConstData.PlayerLayer)
        {
            Debug.LogError("角色碰撞");
            switch (interactType)
            {
                case InteractContent.文字对话:
                    // Each entry copies the text, its display time and its position, then is
                    // appended to the panel's list for the panel to handle.
                    dialogContent dc = new dialogContent();
                    dc.content = userDialog;
                    dc.contentTime = DialogTime;
                    dc.diapos = dialogpos;
                    
                    GamePanel.instance.DialogContentList.Add(dc);
                    break;
                case InteractContent.音频对话:
                    GamePanel.instance.ShowInteractVoice(dialogVoice);
                    break;
                case InteractContent.同时存在:
                    break;
            }

        }
    }
}
