/*
 * A WPF animation of a double: From, To and Equation are dependency properties, and on each tick
 * the clock's progress t, from 0 to 1, is put into the chosen easing to give a value from From to
 * To; the origin and destination values WPF passes in are ignored.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace EvdaLor.Animation {
	/// <summary>
	/// Animates a double from From to To along one of Robert Penner's easing equations.
	/// </summary>
	public class PennerDoubleAnimation : DoubleAnimationBase {
		/// <summary>
		/// The easing: QuadEaseIn accelerates with the square of the time, CircEaseIn along a
		/// quarter circle.
		/// </summary>
		public enum Equations {
			QuadEaseIn,
			CircEaseIn
		}

		public static readonly DependencyProperty EquationProperty =
			DependencyProperty.Register("Equation", typeof(Equations), typeof(PennerDoubleAnimation), new PropertyMetadata(Equations.QuadEaseIn));

		public static readonly DependencyProperty FromProperty =
			DependencyProperty.Register("From", typeof(double), typeof(PennerDoubleAnimation), new PropertyMetadata(0.0));

		public static readonly DependencyProperty ToProperty =
			DependencyProperty.Register("To", typeof(double), typeof(PennerDoubleAnimation), new PropertyMetadata(0.0));

		public PennerDoubleAnimation() {
		}

		public PennerDoubleAnimation(Equations type, double from, double to) {
			Equation = type;
			From = from;
			To = to;
		}

		public Equations Equation {
			get { return (Equations)GetValue(EquationProperty); }
			set { SetValue(EquationProperty, value); }
		}

		public double From {
			get { return (double)GetValue(FromProperty); }
			set { SetValue(FromProperty, value); }
		}

		public double To {
			get { return (double)GetValue(ToProperty); }
			set { SetValue(ToProperty, value); }
		}

		protected override double GetCurrentValueCore(double defaultOriginValue, double defaultDestinationValue, AnimationClock animationClock) {
			// A null progress, as on a stopped clock, is taken as the start and gives From.
			double t = animationClock.CurrentProgress ?? 0.0;
			double change = To - From;
			switch (Equation) {
				case Equations.CircEaseIn:
					// Quarter circle: t = 0.6 gives sqrt(1 - 0.36) = 0.8, so From 0 and To 100
					// give 20; t = 1 gives To.
					return -change * (Math.Sqrt(1 - t * t) - 1) + From;
				default:
					// Quadratic: t = 0.5 with From 0 and To 100 gives 25.
					return change * t * t + From;
			}
		}

		/// <summary>
		/// Freezable clones by making a new instance of this type.
		/// </summary>
		protected override Freezable CreateInstanceCore() {
			return new PennerDoubleAnimation();
		}
	}
}
