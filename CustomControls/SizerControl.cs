/*
 * Lays out its content and reports a desired size scaled by per-axis factors, so the content asks
 * for more or less room than it needs. The four properties all affect measure, so changing any of
 * them triggers a new measure pass, and MeasureOverride reads them each time. For each axis the
 * factor applies to the whole desired size, or with the Use flag only to the part above MinWidth
 * or MinHeight; the result is then capped at the available size.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace CustomControls
{
    public class SizerControl : ContentControl
    {
        public static readonly DependencyProperty WidthMultiplyProperty =
         DependencyProperty.Register("WidthMultiply", typeof(double), typeof(SizerControl),
            new FrameworkPropertyMetadata((double)1, FrameworkPropertyMetadataOptions.AffectsMeasure));

        public double WidthMultiply
        {
            set { SetValue(WidthMultiplyProperty, value); }
            get { return (double)GetValue(WidthMultiplyProperty); }
        }

        public static readonly DependencyProperty UseMinWidthProperty =
         DependencyProperty.Register("UseMinWidth", typeof(bool), typeof(SizerControl),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsMeasure));

        public bool UseMinWidth
        {
            set { SetValue(UseMinWidthProperty, value); }
            get { return (bool)GetValue(UseMinWidthProperty); }
        }

        public static readonly DependencyProperty HeightMultiplyProperty =
         DependencyProperty.Register("HeightMultiply", typeof(double), typeof(SizerControl),
            new FrameworkPropertyMetadata((double)1, FrameworkPropertyMetadataOptions.AffectsMeasure));

        public double HeightMultiply
        {
            set { SetValue(HeightMultiplyProperty, value); }
            get { return (double)GetValue(HeightMultiplyProperty); }
        }

        public static readonly DependencyProperty UseMinHeightProperty =
         DependencyProperty.Register("UseMinHeight", typeof(bool), typeof(SizerControl),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsMeasure));

        public bool UseMinHeight
        {
            set { SetValue(UseMinHeightProperty, value); }
            get { return (bool)GetValue(UseMinHeightProperty); }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            // The content's own desired size under the given constraint is the base that gets
            // scaled.
            Size desired = base.MeasureOverride(constraint);
            double width;
            // With the flag, only the part above MinWidth is scaled. Example: desired 200,
            // MinWidth 100, factor 1.5 gives 250; without the flag it gives 300. Content narrower
            // than MinWidth has no part above it and gives MinWidth.
            if (UseMinWidth)
                width = Math.Max(desired.Width - MinWidth, 0) * WidthMultiply + MinWidth;
            else
                width = desired.Width * WidthMultiply;

            double height;
            // Same rule as width: desired height 80, MinHeight 50, factor 2 gives 110 with the
            // flag and 160 without.
            if (UseMinHeight)
                height = Math.Max(desired.Height - MinHeight, 0) * HeightMultiply + MinHeight;
            else
                height = desired.Height * HeightMultiply;

            // The scaled size never exceeds what the parent offers; an infinite constraint leaves
            // it unchanged, and a factor below 1 can shrink it under the content's own need.
            if (width > constraint.Width)
                width = constraint.Width;

            if (height > constraint.Height)
                height = constraint.Height;

            return new Size(width, height);
        }
    }
}
