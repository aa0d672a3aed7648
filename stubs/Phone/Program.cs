// Stand-in for the phone that hosts the app: starts it, plays its web views and reads the user's steps.
using System;
using System.Collections.Generic;
using System.Linq;
using PRIVETIX.Samplecupboard.Mobile;
using Phone;
using Xamarin.Essentials;
using Xamarin.Forms;

Platform.Init();
var app = new App();
app.SendStart();
var histories = new Dictionary<WebView, WebViewHistory>();
Show();
string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Trim().Split(' ', 2);
    var argument = words.Length > 1 ? words[1].Trim() : "";
    var page = Current();
    if ((words[0] == "open" || words[0] == "fail") && argument != "" && All<WebView>(page).FirstOrDefault() is WebView webView)
        histories[webView].Load(argument, WebNavigationEvent.NewPage, words[0] == "open");
    else if (words[0] == "tap" && TitleButtons(page).Concat(All<Button>(page)).FirstOrDefault(b => b.Text == argument) is Button button)
        button.SendClicked();
    else if (words[0] == "pull" && All<RefreshView>(page).FirstOrDefault() is RefreshView refreshView)
        refreshView.IsRefreshing = true;
    else if (words[0] == "back")
        app.MainPage.SendBackButtonPressed();
    else if (words[0] == "network" && Enum.TryParse(argument, true, out NetworkAccess access))
        Connectivity.NetworkAccess = access;
    else
        Console.WriteLine("steps: open URL | fail URL | tap TEXT | pull | back | network none|internet|...");
    Show();
}

Page Current() => ((NavigationPage)app.MainPage).CurrentPage;

// The visible elements of a type under an element, the hidden ones and their children left out.
IEnumerable<T> All<T>(Element element) where T : Element
{
    if (element == null || element is VisualElement visual && !visual.IsVisible)
        yield break;
    if (element is T found)
        yield return found;
    foreach (var child in ((IElementController)element).LogicalChildren)
        foreach (var match in All<T>(child))
            yield return match;
}

// The title view shows only with the navigation bar.
IEnumerable<Button> TitleButtons(Page page) =>
    NavigationPage.GetHasNavigationBar(page) ? All<Button>(NavigationPage.GetTitleView(page)) : Enumerable.Empty<Button>();

void Show()
{
    var page = Current();
    foreach (var view in All<WebView>(page).Where(v => !histories.ContainsKey(v)).ToList())
        histories[view] = new WebViewHistory(view);
    var parts = new List<string> { string.Join(" > ", page.Navigation.NavigationStack.Select(p => p.GetType().Name)) };
    if (NavigationPage.GetHasNavigationBar(page))
        parts.Add("bar: " + string.Join(", ", TitleButtons(page).Select(b => b.Text)));
    parts.AddRange(All<Label>(page).Select(l => l.Text));
    parts.AddRange(All<Button>(page).Select(b => $"[{b.Text}]"));
    parts.AddRange(All<WebView>(page).Select(v => "web: " + histories[v].Url));
    if (All<RefreshView>(page).Any(r => r.IsRefreshing))
        parts.Add("refreshing");
    Console.WriteLine(string.Join(" | ", parts));
}
