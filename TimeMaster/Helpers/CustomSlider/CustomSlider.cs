/*
 * A slider that detaches its Value binding while the thumb is being dragged, so the bound source
 * does not change on every move. It reattaches the binding when the drag ends and pushes only the
 * final value through it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace TimeMaster.Helpers.CustomSlider
{
    public class CustomSlider : System.Windows.Controls.Slider
    {
        private Binding SupressedBinding { get; set; }

        protected override void OnThumbDragStarted(DragStartedEventArgs e)
        {
            base.OnThumbDragStarted(e);

            BindingExpression be = BindingOperations.GetBindingExpression(this, Slider.ValueProperty);
            if (be != null)  // defensive code
            {
                this.SupressedBinding = be.ParentBinding;
                double v = this.Value;
                // Clearing the binding would drop the displayed value, so the current value is
                // saved first and set back as a local value to keep the thumb in place.
                BindingOperations.ClearBinding(this, Slider.ValueProperty);
                this.SetValue(Slider.ValueProperty, v);
            }
        }


        protected override void OnThumbDragCompleted(DragCompletedEventArgs e)
        {
            if (this.SupressedBinding != null)
            {
                // The dragged value is read before SetBinding, because restoring the binding
                // reloads the value from the source. SetCurrentValue then reapplies the dragged
                // value without replacing the binding, so a two-way binding writes it back once.
                double v = this.Value;
                BindingOperations.SetBinding(this, Slider.ValueProperty, this.SupressedBinding);
                this.SetCurrentValue(Slider.ValueProperty, v);
                this.SupressedBinding = null;
            }
            base.OnThumbDragCompleted(e);
        }
    }
}
