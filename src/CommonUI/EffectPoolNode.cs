/*
 * A pooled Spine effect. Setting fileName builds a skeleton animation on the graph child, and
 * Reload starts a named animation and records its length. OnUpdate adds frame time until that
 * length passes, then marks the node done. Stop returns the node to objectPool, resets the timer
 * and removes it from its parent, so objectPool must be assigned before Stop.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
    public partial class EffectPoolNode : GComponent
    {
        public IObjectPool objectPool;
        /// <summary>
        /// OnUpdate sets this to true once the elapsed time reaches the delay; Reload and Stop
        /// clear it.
        /// </summary>
        public bool isDone;
        public float delay
        {
            get
            {
                return _delay;
            }
        }

        public string fileName
        {
            set{
                _fileName = value;
                // Scale 2 is passed to the helper, which draws into graph, so this must be set
                // after ConstructFromXML has bound graph.
                _sa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph(_fileName, 2f, graph);
            }
        }

        public string _fileName;
        private Spine.Unity.SkeletonAnimation _sa;
        private float _delay;
        private float _currentDelay;

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            Awake();
        }

        public override void Dispose()
        {
            OnDestroy();
            base.Dispose();
        }

        private void Awake()
        {
        }
        private void OnDestroy()
        {

            // Clears the graph's native object before the component is disposed.
            graph.SetNativeObject(null);
            graph = null;
        }

        public float Reload(string animationName)
        {
            isDone = false;
            // The helper's return value becomes the play length; the animation is started without
            // looping.
            _delay = _sa.setAnimation(animationName, false);
            return _delay;
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();

            if (isDone)
            {
                return;
            }
            // Only Stop resets this timer, so a second Reload without Stop continues counting from
            // the time already added.
            _currentDelay += UnityEngine.Time.deltaTime;

            if(_currentDelay >= _delay)
            {
                isDone = true;
            } 
        }

        public void Stop()
        {
            // The node goes back to the pool before its fields are reset.
            objectPool.ReturnToPool(this);
            _currentDelay = 0;
            objectPool = null;
            isDone = false;
            this.removeFromParent();
        }

        public static EffectPoolNode CreateInstance()
        {
            return (EffectPoolNode)UIPackage.CreateObject("CommonUI", "EffectPoolNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            graph = (GGraph)this.GetChildAt(0);
        }
    }
}
