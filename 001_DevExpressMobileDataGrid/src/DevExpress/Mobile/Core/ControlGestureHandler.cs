/*
 * Routes gestures for a control through a replaceable state object. HandleGesture maps each
 * gesture kind to its On method and casts the data to the matching type. Each On method forwards
 * to the current state, whose return value says whether the gesture was handled. SwitchState
 * finishes the old state before starting the new one. The constructor enters the default state, so
 * CreateDefaultState runs from the base constructor, before a derived constructor has set its own
 * fields.
 */
using System;

namespace DevExpress.Mobile.Core {
    public abstract class ControlGestureHandler<T> where T : class {
        readonly T control;
        ControlGestureHandlerState<T> state;
        protected ControlGestureHandler(T control) {
            if(control == null) {
                throw new ArgumentNullException("control");
            }
            this.control = control;
            // The handler is never left without an initial state once constructed.
            SwitchToDefaultState();
        }
        public T Control { get { return control; } }
        public ControlGestureHandlerState<T> State { get { return state; } }
        protected abstract ControlGestureHandlerState<T> CreateDefaultState();
        public void SwitchToDefaultState() {
            SwitchState(CreateDefaultState());
        }
        /// <summary>
        /// Passing null finishes the current state and leaves none started.
        /// </summary>
        public void SwitchState(ControlGestureHandlerState<T> newState) {
            if(State != null) {
                State.Finish();
            }
            state = newState;
            if(State != null) {
                State.Start();
            }
        }
        public virtual bool HandleGesture(Gesture gesture, GestureData data) {
            switch(gesture) {
                // A data object of the wrong type for its gesture throws InvalidCastException.
                // Gestures not listed return false without reaching the state.
                case Gesture.SingleTap: return OnSingleTap((TapGestureData)data);
                case Gesture.DoubleTap: return OnDoubleTap((TapGestureData)data);
                case Gesture.LongTap: return OnLongTap((TapGestureData)data);
                case Gesture.Scale: return OnScale((ScaleGestureData)data);
                case Gesture.SwipeLeft: return OnSwipeLeft((SwipeGestureData)data);
                case Gesture.SwipeRight: return OnSwipeRight((SwipeGestureData)data);
                case Gesture.HorizontalDrag: return OnHorisontalDrag((DragGestureData)data);
                default: return false;
            }
        }
        public bool OnSingleTap(TapGestureData data) { return State.OnSingleTap(data); }
        public bool OnDoubleTap(TapGestureData data) { return State.OnDoubleTap(data); }
        public bool OnLongTap(TapGestureData data) { return State.OnLongTap(data); }
        public bool OnScale(ScaleGestureData data) { return State.OnScale(data); }
        public bool OnSwipeLeft(SwipeGestureData data) { return State.OnSwipeLeft(data); }
        public bool OnSwipeRight(SwipeGestureData data) { return State.OnSwipeRight(data); }
        public bool OnHorisontalDrag(DragGestureData data) { return State.OnHorisontalDrag(data); }
    }
}
