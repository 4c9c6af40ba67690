using System.Windows.Forms;
using Tellenia.DeskList;
using Tellenia.DeskList.Data;
using Xunit;

[Collection("App")]
public class StartTests
{
    private readonly App app;

    public StartTests(App app)
    {
        this.app = app;
    }

    [Fact]
    public void FirstStartSetsUpTheExampleAndTheGuideSecondStartKeepsTheNote()
    {
        Assert.True(app.First.DatabaseFile);
        Assert.True(app.First.SettingsFile);
        Assert.Equal(new[] { Database.FIRST_TODO_LIST }, app.First.Lists);
        Assert.Equal(new[] { Database.EXAMPLE_TODO_NOTE }, app.First.Notes);
        var area = Screen.PrimaryScreen.WorkingArea;
        Assert.Equal(area.Right - 1, app.First.FirstNote.Right);
        Assert.Equal(area.Bottom - 1, app.First.FirstNote.Bottom);
        Assert.True(app.First.QuickStart);
        Assert.True(app.First.ToDoListsAfterGuide);

        Assert.Equal(new[] { Database.FIRST_TODO_LIST }, app.Second.Lists);
        Assert.Equal(new[] { Database.EXAMPLE_TODO_NOTE }, app.Second.Notes);
        Assert.False(app.Second.QuickStart);
    }
}
