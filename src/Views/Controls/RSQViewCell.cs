/*
 * A ViewCell whose height and selectable-background flag are bindable, with default values of 44
 * and true. Changes bound to the CustomHeight property are copied into the cell's own Height
 * through a property-changed callback.
 */
using Xamarin.Forms;

namespace SeltaVik.Views.Controls {
    public class RSQViewCell : ViewCell {

        public static readonly BindableProperty HeightProperty = BindableProperty.Create(
            "Height", typeof(double), typeof(RSQViewCell), 44.0, BindingMode.TwoWay, null, HandleBindingPropertyChangedDelegate);

        static void HandleBindingPropertyChangedDelegate(BindableObject bindable, object oldValue, object newValue) {
            RSQViewCell c = (RSQViewCell)bindable;
            // The new value is converted by parsing its string form, so it must print as a number
            // that double.Parse accepts.
            c.Height = double.Parse(newValue.ToString());
        }

        public static readonly BindableProperty SelectableBackgroundProperty = BindableProperty.Create(
            "SelectableBackground", typeof(bool), typeof(RSQViewCell), true, BindingMode.TwoWay, null, HandleSelectableBackgroundBindingPropertyChangedDelegate);

        static void HandleSelectableBackgroundBindingPropertyChangedDelegate(BindableObject bindable, object oldValue, object newValue) {
            RSQViewCell c = (RSQViewCell)bindable;
            c.SelectableBackground = (bool)newValue;
        }

        /// <summary>
        /// The default row height is 44 and the default index is 0.
        /// </summary>
        public RSQViewCell() {
            Init(44, 0);
        }

        public RSQViewCell(double height = 44, int index = 0) {
            Init(height, index);
        }

        private void Init(double height, int index = 0) {
            // This sets the base Cell.Height directly, not CustomHeight, so HeightProperty keeps
            // its default until it is set or bound.
            Height = height;
            this.index = index;
        }

        public int index { get; set; }

        public bool SelectableBackground {
            get {
                return (bool)GetValue(SelectableBackgroundProperty);
            }
            set {
                SetValue(SelectableBackgroundProperty, value);
            }
        }

        /// <summary>
        /// Wraps HeightProperty, which is registered under the name "Height". Setting it triggers
        /// the callback above, which updates Cell.Height.
        /// </summary>
        public double CustomHeight {
            get {
                return (double)GetValue(HeightProperty);
            }
            set {
                SetValue(HeightProperty, value);
            }
        }
    }
}
