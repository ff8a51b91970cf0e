using System.Collections.Generic;
using Xunit;

// Messenger's table and the scene are static, so no two tests may run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MessengerTests {

	[Fact]
	public void HandlersRunInOrderAndRemovingTheLastForgetsTheName() {
		var heard = new List<string>();
		Callback<int> first = n => heard.Add("first " + n);
		Callback<int> second = n => heard.Add("second " + n);
		Messenger<int>.AddListener("order", first);
		Messenger<int>.AddListener("order", second);
		Messenger<int>.Broadcast("order", 7);
		Assert.Equal(new[] { "first 7", "second 7" }, heard);

		Messenger<int>.RemoveListener("order", first);
		// The name stays in the table while any handler remains.
		Assert.True(MessengerInternal.eventTable.ContainsKey("order"));
		Messenger<int>.RemoveListener("order", second);
		Assert.False(MessengerInternal.eventTable.ContainsKey("order"));
		Assert.Throws<MessengerInternal.MessengerException>(() => Messenger<int>.Broadcast("order", 7, MessengerMode.REQUIRE_LISTENER));
	}

	[Fact]
	public void AnotherSignatureOnOneNameThrows() {
		Callback<int> handler = n => {};
		Messenger<int>.AddListener("signature", handler);
		try {
			// One name holds one handler signature.
			Assert.Throws<MessengerInternal.ListenerException>(() => Messenger<string>.AddListener("signature", s => {}));
			Assert.Throws<MessengerInternal.BroadcastException>(() => Messenger<string>.Broadcast("signature", "x"));
			// Broadcasting with no argument also fails on a name registered for int.
			Assert.Throws<MessengerInternal.BroadcastException>(() => Messenger.Broadcast("signature"));
		} finally {
			Messenger<int>.RemoveListener("signature", handler);
		}
	}

	[Fact]
	public void UnknownNamesThrowOnlyWhereTheyMust() {
		Assert.Throws<MessengerInternal.ListenerException>(() => Messenger.RemoveListener("unknown", () => {}));
		// By default, a name with no listeners broadcasts without throwing.
		Messenger.Broadcast("unknown");
		Assert.Throws<MessengerInternal.MessengerException>(() => Messenger.Broadcast("unknown", MessengerMode.REQUIRE_LISTENER));
	}
}
