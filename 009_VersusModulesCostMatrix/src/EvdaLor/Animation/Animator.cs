/*
 * Runs timed animations of a double-valued dependency property. Each public overload resolves a
 * start value, falling back to the property's current value with NaN read as 0, and hands a
 * timeline to Animate. Animate drives it with a clock kept per element and property. On
 * completion, a handler freezes the final value in place and detaches the clock, unless a newer
 * clock has replaced it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace EvdaLor.Animation {
	public class Animator {
		/// <summary>
		/// Weak keys, so the table does not keep animated elements alive; each property holds only
		/// its latest clock.
		/// </summary>
		private static readonly ConditionalWeakTable<DependencyObject, Dictionary<DependencyProperty, AnimationClock>> currentClocks =
			new ConditionalWeakTable<DependencyObject, Dictionary<DependencyProperty, AnimationClock>>();

		#region AnimatePenner overloads
		public static AnimationClock AnimatePenner(DependencyObject element, DependencyProperty prop, PennerDoubleAnimation.Equations type,
													double to, int durationMS,
													EventHandler completedFunc) {
			return AnimatePenner(element, prop, type, null, to, durationMS, null, completedFunc);
		}

		public static AnimationClock AnimatePenner(DependencyObject element, DependencyProperty prop, PennerDoubleAnimation.Equations type,
													double to, int durationMS, 
													EventHandler progressFunc, EventHandler completedFunc) {
			return AnimatePenner(element, prop, type, null, to, durationMS, progressFunc, completedFunc);
		}

		public static AnimationClock AnimatePenner(DependencyObject element, DependencyProperty prop, PennerDoubleAnimation.Equations type,
											double? from, double to, int durationMS, 
											EventHandler progressFunc, EventHandler completedFunc) {
			// An unset value such as Canvas.Top reads as NaN, so the animation starts from 0 in
			// that case.
			var cf = Double.IsNaN((double)element.GetValue(prop)) ? 0 : (double)element.GetValue(prop);
			var anim = new PennerDoubleAnimation(type, from ?? cf, to);
			return Animate(element, prop, anim, durationMS, null, null, progressFunc, completedFunc);
		}

		/// <summary>
		/// Runs a plain linear DoubleAnimation, resolving its start value the same way as the eased
		/// overloads.
		/// </summary>
		public static AnimationClock AnimateDouble(DependencyObject element, DependencyProperty prop, double? from, double to, int durationMS, double? accel, double? decel, 
													EventHandler progressFunc, EventHandler completedFunc) {
			var cf = Double.IsNaN((double)element.GetValue(prop)) ? 0 : (double)element.GetValue(prop);
			var doubleAnimation = new DoubleAnimation();
			doubleAnimation.From = from ?? cf;
			doubleAnimation.To = to;

			return Animate(element, prop, doubleAnimation, durationMS, null, null, progressFunc, completedFunc);
		}		
		#endregion	

		private static AnimationClock Animate(DependencyObject animatable, DependencyProperty prop, AnimationTimeline anim,
											  int duration, double? accel, double? decel, EventHandler progressFunc, EventHandler completedFunc) {
			anim.AccelerationRatio = accel ?? 0.0;
			anim.DecelerationRatio = decel ?? 0.0;
			anim.Duration = TimeSpan.FromMilliseconds(duration);
			anim.Freeze();	// important, or else freezable error
			var animClock = anim.CreateClock();
			var clocks = currentClocks.GetOrCreateValue(animatable);
			// Overwrites any earlier clock for this property, which turns that clock's completion
			// handler into a no-op.
			clocks[prop] = animClock;

			// set the value property after anim is finished, else value will reset to prev. val
			EventHandler eh = null;
			eh = 
			(sender, e) => {
				AnimationClock current;
				// Only the latest clock writes back, so an older animation that finishes late
				// cannot detach a newer one.
				if (clocks.TryGetValue(prop, out current) && current == animClock) {
					animatable.SetValue(prop, animatable.GetValue(prop));
					((IAnimatable)animatable).ApplyAnimationClock(prop, null);
					clocks.Remove(prop);
				}
				// The handler removes itself, so it runs once per clock.
				animClock.Completed -= eh;
			};


			// It is added before completedFunc, so the final value is already set when the
			// caller's callback runs.
			animClock.Completed += eh;
			if (progressFunc != null) animClock.CurrentTimeInvalidated += progressFunc;
			if(completedFunc != null) animClock.Completed += completedFunc;
			animClock.Controller.Begin();

			((IAnimatable)animatable).ApplyAnimationClock(prop, animClock);

			return animClock;
		}
	}
}
