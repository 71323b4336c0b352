/*
 * Exercises the notification window's Show, its queueing and its close button, plus the fade of a
 * UIPanelBase, on a fresh scene for each test. Each check reads the labels, IsShowing or the
 * canvas group's alpha after Run has advanced whole frames.
 */
using Xunit;

public class NotificationTests : SceneTest
{
	readonly UINotificationWindow m_window;

	public NotificationTests()
	{
		m_window = UINotificationWindow.Instance;
		// The window fades out as the scene wakes; a message waits for that.
		Run(1f);
	}

	string Body { get { return m_window.m_labelBody.text; } }

	[Fact]
	public void ShowWritesTheLabelsFadesInAndHidesAfterTheDurationUnlessItIsZero()
	{
		m_window.Show("Heading", "Body", 2f);
		Assert.Equal(("Heading", "Body"), (m_window.m_labelHeading.text, Body));
		Run(1f);
		// After 1 s of a 2 s notice the alpha is already full, so the fade-in takes at most a
		// second.
		Assert.Equal(1f, m_window.m_canvasGroup.alpha);
		Run(1.6f);
		Assert.False(m_window.IsShowing);
		// By 2.6 s the notice has hidden and faded to zero.
		Assert.Equal(0f, m_window.m_canvasGroup.alpha);

		m_window.Show("Heading", "Stays", 0f);
		Run(5f);
		// A duration of zero keeps the notice up however long frames run.
		Assert.True(m_window.IsShowing);
		Assert.Equal(1f, m_window.m_canvasGroup.alpha);
	}

	[Fact]
	public void ABusyWindowQueuesPersistentMessagesDropsOthersAndShowsEachOnce()
	{
		m_window.Show("", "First", 2f);
		m_window.Show("", "Queued", 1f, true);
		m_window.Show("", "Dropped", 1f, false);
		// The persistent message waits behind First, while Dropped is discarded without replacing
		// the body.
		Assert.Equal("First", Body);

		Run(3.1f);
		Assert.Equal("Queued", Body);
		Assert.True(m_window.IsShowing);
		Run(2.4f);
		Assert.False(m_window.IsShowing);
		Run(4f);
		// The body still reads Queued after 4 s more, so Dropped never shows and Queued does not
		// show twice.
		Assert.Equal("Queued", Body);
	}

	[Fact]
	public void TheCloseButtonHidesTheNoticeAndTheNextMessageStillShows()
	{
		m_window.Show("", "First", 2f);
		Run(0.5f);
		m_window.m_buttonClose.onClick.Invoke();
		Run(0.6f);
		Assert.False(m_window.IsShowing);
		// Within 0.6 s of the close press the notice has hidden and faded out.
		Assert.Equal(0f, m_window.m_canvasGroup.alpha);

		m_window.Show("", "Next", 2f);
		Run(3f);
		Assert.Equal("Next", Body);
		Assert.True(m_window.IsShowing);
	}

	[Fact]
	public void APanelFadesInOverItsFadeTimeAndFadesOutToInactive()
	{
		UIPanelBase panel = m_menu.m_uIPanelResults;
		panel.Show();
		Run(0.25f);
		// Halfway alpha at 0.25 s means a panel fade of about 0.5 s.
		Assert.InRange(panel.m_canvasGroup.alpha, 0.4f, 0.6f);
		Run(0.3f);
		Assert.Equal(1f, panel.m_canvasGroup.alpha);

		panel.Hide();
		Run(0.25f);
		Assert.True(panel.gameObject.activeSelf);
		Run(0.35f);
		Assert.False(panel.gameObject.activeSelf);

		// A Show during the fade-out, then a Hide during the fade-in: the later call wins.
		panel.Show();
		Run(0.6f);
		panel.Hide();
		Run(0.25f);
		panel.Show();
		Run(0.6f);
		Assert.Equal((true, 1f), (panel.gameObject.activeSelf, panel.m_canvasGroup.alpha));
		panel.Hide();
		Run(0.6f);
		panel.Show();
		Run(0.1f);
		panel.Hide();
		Run(0.6f);
		// A Show that lasts only 0.1 s before a Hide still ends with the panel inactive.
		Assert.False(panel.gameObject.activeSelf);
	}

	[Fact]
	public void ProcessMessageGivesTextForMessage1Only()
	{
		// The text is fixed, so the argument "5" does not appear in it.
		Assert.Equal("You just received 1 something!", m_window.ProcessMessage(UINotificationWindow.NotificatoinType.MESSAGE_1, "5"));
		Assert.Equal(string.Empty, m_window.ProcessMessage(UINotificationWindow.NotificatoinType.MESSAGE_0, "5"));
	}
}
