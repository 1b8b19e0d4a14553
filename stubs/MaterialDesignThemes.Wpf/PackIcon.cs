// Stand-in for the MaterialDesignThemes package, which no registry here serves: only the members
// this program calls. PackIcon draws its icon from the path data of the Material.Icons package.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using Material.Icons;

[assembly: XmlnsDefinition("http://materialdesigninxaml.net/winfx/xaml/themes", "MaterialDesignThemes.Wpf")]

namespace MaterialDesignThemes.Wpf
{
    public class PackIcon : Control
    {
        public static readonly DependencyProperty KindProperty = DependencyProperty.Register(
            nameof(Kind), typeof(PackIconKind), typeof(PackIcon),
            new FrameworkPropertyMetadata(default(PackIconKind), FrameworkPropertyMetadataOptions.AffectsRender));

        public PackIconKind Kind
        {
            get { return (PackIconKind)GetValue(KindProperty); }
            set { SetValue(KindProperty, value); }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // The path data is drawn on a 24 by 24 box, scaled here to the control's size.
            var kind = (MaterialIconKind)Enum.Parse(typeof(MaterialIconKind), Kind.ToString());
            Geometry geometry = Geometry.Parse(MaterialIconDataProvider.GetData(kind));
            drawingContext.PushTransform(new ScaleTransform(ActualWidth / 24, ActualHeight / 24));
            drawingContext.DrawGeometry(Foreground, null, geometry);
            drawingContext.Pop();
        }
    }
}
