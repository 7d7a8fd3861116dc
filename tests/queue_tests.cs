using Xunit;
using qualalio;

public class queue_tests
{
	[Fact]
	public void priority_items_leave_first_and_keep_their_value()
	{
		var q = new thread_twin_queue<int>();
		q.begin();
		q.enqueue(1, false);
		q.enqueue(2, true);
		q.enqueue(3, true);
		int v;
		Assert.True(q.dequeue(0, out v));
		Assert.Equal(2, v);
		Assert.True(q.dequeue(0, out v));
		Assert.Equal(3, v);
		Assert.True(q.dequeue(0, out v));
		Assert.Equal(1, v);
		Assert.False(q.dequeue(0, out v));
	}
}
