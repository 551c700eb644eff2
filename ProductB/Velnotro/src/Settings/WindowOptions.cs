/*
 * Window and chart display state stored under "Window". The window defaults to maximised at 1024
 * by 720 with left and top zero. The projection centre defaults to X -11 and Y 62, and the main
 * panel to 400 wide. PaletteMode starts at the enum's zero value.
 */
using Velnotro.Abstractions;

namespace Velnotro.Settings;

[Setting("Window")]
public class WindowOptions
{
    public double ChartDisplayResolution { get; set; } = 10.000000000;

    public bool MainWindow_IsMaximised { get; set; } = true;

    public double MainWindow_WindowWidth { get; set; } = 1024;

    public double MainWindow_WindowHeight { get; set; } = 720;

    public double MainWindow_WindowLeft { get; set; }

    public double MainWindow_WindowTop { get; set; }

    public double ChartDisplayProjCentreX { get; set; } = -11;

    public double ChartDisplayProjCentreY { get; set; } = 62;

    public PaletteMode PaletteMode { get; set; }
    
    public bool ChartPaneMaximised { get; set; }

    public double MainPanelWidth { get; set; } = 400.0;
}
