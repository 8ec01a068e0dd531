/*
 * Parses one reply with VFJsonDictionary and checks its typed getters: quoted values convert,
 * missing or null keys give the passed default, and a non-object value gives no dictionary.
 */
using LANNEZO.Core;
using Xunit;

// The JSON rules every DAO reads its reply through.
public class JsonRulesTests
{
	[Fact]
	public void TypedGettersConvertValuesAndFallBackToTheirDefaults()
	{
		VFJsonDictionary json = new VFJsonDictionary("{\"coin\":\"120\",\"rate\":1.5,\"flag\":\"false\",\"list\":{\"10\":{},\"9\":{}},\"name\":null}");
		Assert.Equal(120, json.GetInt("coin"));
		Assert.Equal(1.5f, json.GetFloat("rate"));
		Assert.False(json.GetBool("flag", true));
		Assert.Equal(7, json.GetInt("missing", 7));
		Assert.Equal("none", json.GetString("name", "none"));
		Assert.Null(json.GetJsonDic("coin"));
		// Expects 9 before 10, so the keys sort as numbers.
		Assert.Equal(new[] { "9", "10" }, json.GetJsonDic("list").SortedKeys);
	}
}
