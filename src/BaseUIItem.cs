/*
 * Base for UI components. Awake fills SelfGO and SelfTF with this object and its transform when
 * they are unset, caches the UIRefrence component, then calls OnAwake; Start calls OnStart.
 */
using UnityEngine;


public class BaseUIItem : MonoBehaviour
{
   public GameObject SelfGO;
   public Transform SelfTF;
   protected UIRefrence mUIRefrence;
   void Awake()
    {
        if (null == SelfGO)
        {
            SelfGO=this.gameObject;
        }
        if (null == SelfTF) 
        {
            SelfTF=this.transform;
        }
        mUIRefrence = this.GetComponent<UIRefrence>();
        // Subclasses put their setup in OnAwake and OnStart, which run after the references above
        // are filled.
        OnAwake();
     }
   void Start()
   {
       OnStart();
   }
   protected virtual void  OnAwake()
    {

    }
   protected virtual void OnStart()
   {

   }
}
