using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DragableSilverlightApplication;
using Silverlight;
using Xunit;

// DragManager and the plug-in stand-in's capture and dispatcher are static: every test lives in this one class.
public class AppTests
{
    App _app = new App();
    SilverlightPlugin _plugin;

    void Start(params string[] initParams)
    {
        this._plugin = new SilverlightPlugin(this._app, initParams.ToDictionary(p => p.Split('=')[0], p => p.Split('=')[1]), 600, 400);
    }

    Panel Panel(string name)
    {
        return (Panel)((FrameworkElement)this._app.RootVisual).FindName(name);
    }

    string Blocks(string panel)
    {
        return string.Join(",", this.Panel(panel).Children.Select(c => c is DragableGrid ? ((DragableGrid)c).Text : "shadow"));
    }

    [Fact]
    public void StartShowsThreeColumnsOfColouredBlocks()
    {
        this.Start();

        foreach (var (panel, blocks, colour) in new[] { ("LeftPanel", "L_0,L_1,L_2", Colors.Red), ("CenterPanel", "C_0,C_1,C_2", Colors.Green), ("RightPanel", "R_0,R_1,R_2", Colors.Yellow) })
        {
            Assert.Equal(blocks, this.Blocks(panel));
            Assert.All(this.Panel(panel).Children, b => Assert.Equal(colour, ((SolidColorBrush)((Control)b).Background).Color));
            Assert.All(this.Panel(panel).Children, b => Assert.Equal(new Thickness(5, 5, 5, 5), ((Control)b).Margin));
        }
    }
}
