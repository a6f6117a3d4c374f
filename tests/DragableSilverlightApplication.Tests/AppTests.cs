using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DragableSilverlightApplication;
using Silverlight;
using Xunit;

// DragManager and the stand-in's capture and dispatcher are static: every test lives in this one class.
public class AppTests
{
    /// <summary>
    /// xUnit builds a new AppTests for each test, so every test gets a fresh App and plug-in, and
    /// only static state carries over.
    /// </summary>
    App _app = new App();
    SilverlightPlugin _plugin;

    /// <summary>
    /// Each argument is key=value. For "a=b=c" the value is "b", an argument with no '=' throws
    /// IndexOutOfRangeException, and a repeated key makes ToDictionary throw.
    /// </summary>
    void Start(params string[] initParams)
    {
        this._plugin = new SilverlightPlugin(this._app, initParams.ToDictionary(p => p.Split('=')[0], p => p.Split('=')[1]), 600, 400);
    }

    void Send(params string[] commands)
    {
        foreach (string command in commands)
            this._plugin.Send(command);
    }

    /// <summary>
    /// The lookup works from the root visual because the XAML loader files every x:Name on the root
    /// it loads into.
    /// </summary>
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

    [Theory]
    [InlineData("up 100 40")]
    [InlineData("leave")]
    public void DraggingABlockDownReordersItsColumn(string drop)
    {
        this.Start();

        this.Send("down 100 10", "move 100 40");
        Assert.Equal("L_1,shadow,L_2", this.Blocks("LeftPanel"));
        this.Send(drop);

        Assert.Equal("L_1,L_0,L_2", this.Blocks("LeftPanel"));
        Assert.Equal(new Thickness(5, 5, 5, 5), ((Control)this.Panel("LeftPanel").Children[1]).Margin);
        Assert.Equal(3, this.Panel("LayoutRoot").Children.Count);
    }

    [Fact]
    public void DraggingABlockAColumnRightDropsItAtTheShadow()
    {
        this.Start();

        this.Send("down 100 10", "move 300 10", "move 300 10");
        // The shadow's index is taken mid-drag, before the drop, so the assertion checks that L_0
        // lands where the shadow stood.
        int shadow = this.Blocks("CenterPanel").Split(',').ToList().IndexOf("shadow");
        this.Send("up 300 10");

        Assert.Equal("L_0", ((DragableGrid)this.Panel("CenterPanel").Children[shadow]).Text);
        Assert.Equal(4, this.Panel("CenterPanel").Children.Count);
        Assert.Equal("L_1,L_2", this.Blocks("LeftPanel"));
    }

    [Fact]
    public void DraggingIntoAShorterColumnDropsAtItsEnd()
    {
        this.Start();

        // The first drag takes C_0 from the centre column to the right one, leaving two blocks
        // there. The second lifts L_2 at y 60 and drops it below them.
        this.Send("down 300 10", "move 500 10", "up 500 10", "down 100 60", "move 300 60", "up 300 60");

        Assert.Equal("C_1,C_2,L_2", this.Blocks("CenterPanel"));
    }

    [Fact]
    public void ReleaseOrLeaveWithoutDragAndPressBetweenBlocksChangeNothing()
    {
        this.Start();

        // The up and leave arrive with no drag under way, and the press at y 26 falls between
        // blocks, so none of them may move a block.
        this.Send("up 100 10", "leave", "down 100 26", "move 100 60", "up 100 60");

        Assert.Equal("L_0,L_1,L_2", this.Blocks("LeftPanel"));
        Assert.Equal(3, this.Panel("LayoutRoot").Children.Count);
    }

    [Fact]
    public void ResizeControlGrowsByTwiceTheMoveOfAnEdge()
    {
        this.Start("RootVisual=reSizeControl");
        reSizeControl control = (reSizeControl)this._app.RootVisual;

        this.Send("move 398 200");
        Assert.Equal(Cursors.SizeWE, control.Cursor);
        this.Send("down 398 200", "move 418 200", "move 438 200");
        // The edge moves 40, from 398 to 438, and the box asserted is 240 wide, centred on x 300
        // (180 + 240 / 2).
        Assert.Contains("Border  at 180,100 size 240x200", this._plugin.Tree());
        this.Send("up 438 200");
        Assert.Equal(Cursors.Arrow, control.Cursor);

        this.Send("move 300 102");
        Assert.Equal(Cursors.SizeNS, control.Cursor);
        // Two drags of 20 each move the top edge down 40, and the box shrinks to 180 high, still
        // centred on y 200 (110 + 90). The last two moves leave the edge, so the cursor goes back
        // to Arrow.
        this.Send("down 300 102", "move 300 112", "move 300 122", "up 300 122", "down 300 122", "move 300 132", "move 300 142", "up 300 142", "move 300 112", "move 300 200");
        Assert.Contains("Border  at 180,110 size 240x180", this._plugin.Tree());
        Assert.Equal(Cursors.Arrow, control.Cursor);
    }

    [Fact]
    public void AnErrorThatAHandlerLetsOutGoesToThePageAndTheNextEventStillArrives()
    {
        this.Start();
        int presses = 0;
        this.Panel("LeftPanel").MouseLeftButtonDown += delegate
        {
            presses++;
            throw new InvalidOperationException("boom");
        };
        StringWriter console = new StringWriter();
        Console.SetError(console);

        // Both presses reach the throwing handler, so the first error does not stop delivery of
        // the next event.
        this.Send("down 100 200", "down 100 200");

        Assert.Equal(2, presses);
        Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight 2 Application boom", console.ToString());
    }
}
