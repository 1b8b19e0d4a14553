// Stand-in for the MaterialDesignThemes package, which no registry here serves: only the icon
// kinds this program uses, named as in Material.Icons' MaterialIconKind.
namespace MaterialDesignThemes.Wpf
{
    public enum PackIconKind
    {
        Close,
        WindowMinimize,
        Home,
        FormatListBulleted,
        Cog,
        Console,
        ChevronRight,
        Delete,
        Plus,
        CloseCircle
    }
}
