/*
 * Base MonoBehaviour for UI presenters that turns Unity's lifecycle callbacks into overridable
 * hooks. On Awake, BindComponents runs before OnAwake, so a subclass's OnAwake can use the fields
 * it looked up by child path. OnInit runs only when Init is called from outside, and OnDestroy
 * sets IsDestroy for holders of a reference.
 */
using UnityEngine;

namespace NORLAVEX.Core.ZenjectUi.Presenters
{
    public class ViewPresenter : MonoBehaviour
    {
        public bool IsDestroy { get; set;}

        public void BindComponent<T>(string path, out T component)
        {
            // Transform.Find returns null for an unknown path, so a wrong path throws here instead
            // of giving a null component.
            component = this.transform.Find(path).GetComponent<T>();
        }

        public T FindComponent<T>(string path)
        {
            return this.transform.Find(path).GetComponent<T>();
        }

        public void Init()
        {
            OnInit();
        }
        
        public virtual void BindComponents()
        {
        }

        protected virtual void Awake()
        {
            BindComponents();
            OnAwake();
        }

        protected virtual void Start()
        {
            OnStart();
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void OnDisable()
        {
        }
        
        protected virtual void OnAwake()
        {
        }
        
        protected virtual void OnStart()
        {
        }

        protected virtual void OnInit()
        {
            
        }

        protected virtual void OnDestroy()
        {
            IsDestroy = true;
        }
    }
}
