/*
 * Base for one state of a ControlGestureHandler. It keeps its owning handler and reaches the
 * control through it. The handler calls Start and Finish when switching states. Every gesture
 * method returns false by default, meaning unhandled, so a derived state overrides only the
 * gestures it responds to.
 */
using System;

namespace DevExpress.Mobile.Core {
    public abstract class ControlGestureHandlerState<T> where T : class {
        readonly ControlGestureHandler<T> handler;
        protected ControlGestureHandlerState(ControlGestureHandler<T> handler) {
            if(handler == null) {
                throw new ArgumentNullException("handler");
            }
            this.handler = handler;
        }
        public T Control { get { return Handler.Control; } }
        public ControlGestureHandler<T> Handler { get { return handler; } }
        public virtual void Start() { }
        public virtual void Finish() { }
        public virtual bool OnSingleTap(TapGestureData data) { return false; }
        public virtual bool OnDoubleTap(TapGestureData data) { return false; }
        public virtual bool OnLongTap(TapGestureData data) { return false; }
        public virtual bool OnScale(ScaleGestureData data) { return false; }
        public virtual bool OnSwipeLeft(SwipeGestureData data) { return false; }
        public virtual bool OnSwipeRight(SwipeGestureData data) { return false; }
        public virtual bool OnHorisontalDrag(DragGestureData data) { return false; }
    }
}
