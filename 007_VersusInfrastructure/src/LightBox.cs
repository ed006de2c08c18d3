/*
 * Dims or blurs a UI element for as long as one of these objects lives, and undoes it on Dispose.
 * LightBox puts a LightBoxAdorner on the element's adorner layer, BlurBox sets a blur effect on
 * the element itself, and NoBox changes nothing. Creating one applies the effect and calling
 * Dispose removes it.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace Versus.Infrastructure
{
    public class LightBoxAdorner : Adorner
    {
        public LightBoxAdorner(UIElement adornedElement) : base(adornedElement)
        {
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // Fills the element's DesiredSize from its top-left corner with black at alpha 85 out
            // of 255, so the content shows through darkened.
            drawingContext.DrawRectangle(new SolidColorBrush(Color.FromArgb(85,0,0,0)), null, new Rect(new Point(), this.DesiredSize));
            base.OnRender(drawingContext);
        }
    }

    public class LightBox : ILightBox, IDisposable
    {
        private LightBoxAdorner _adorner;
        private AdornerLayer _adornerLayer;

        public LightBox(UIElement adornedElement)
        {
            this._adornerLayer = AdornerLayer.GetAdornerLayer(adornedElement);
            // GetAdornerLayer returns null when no adorner layer is found above the element; then
            // no adorner is made and Dispose has nothing to remove.
            if (this._adornerLayer != null)
            {
                this._adorner = new LightBoxAdorner(adornedElement);
                this._adornerLayer.Add(this._adorner);
            }
        }

        public void Dispose()
        {
            if (this._adornerLayer != null)
            {
                this._adornerLayer.Remove(this._adorner);
            }
        }
    }

    public class BlurBox : ILightBox, IDisposable
    {
        private UIElement _adornedElement;

        public BlurBox(UIElement adornedElement)
        {
            this._adornedElement = adornedElement;
            // Radius 10 with the Performance bias favours render speed over blur quality.
            this._adornedElement.Effect = new BlurEffect() { Radius = 10, RenderingBias = RenderingBias.Performance };
        }

        public void Dispose()
        {
            // Setting Effect to null ends the blur this object applied.
            this._adornedElement.Effect = null;
        }
    }

    public class NoBox : ILightBox, IDisposable
    {
        public void Dispose()
        {
        }
    }
}
