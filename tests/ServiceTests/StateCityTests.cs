/*
 * Checks the city and state operations against the running service. Each test uses a freshly made
 * state name, so data left by earlier runs or by other tests cannot match.
 */
using System.Text.Json;
using Xunit;
using static ServiceTests.Service;

namespace ServiceTests
{
    public class StateCityTests
    {
        [Fact]
        public void insert_city_adds_a_city_once()
        {
            string state = Unique("State");
            Assert.Equal(Success, Post("insert_city", new { STATE = state, CITY = "Kochi" }).Code());
            // The same state and city a second time must be refused with the conflict code rather
            // than added again.
            Assert.Equal(DataConflict, Post("insert_city", new { STATE = state, CITY = "Kochi" }).Code());
        }

        [Fact]
        public void Get_STATE_Dropdown_lists_a_state_once_its_cities_are_added()
        {
            string state = Unique("State");
            Post("insert_city", new { STATE = state, CITY = "Kochi" });
            Post("insert_city", new { STATE = state, CITY = "Thrissur" });

            JsonElement states = Get("Get_STATE_Dropdown");
            Assert.Equal(Success, states.Code());
            // Single with a predicate means the state appears exactly once even though it has two
            // cities, with the state name as both id and text.
            Assert.Single(states.GetProperty("data").EnumerateArray(),
                option => option.GetProperty("id").GetString() == state && option.GetProperty("text").GetString() == state);
        }

        [Fact]
        public void Get_CITY_Dropdown_lists_the_cities_of_a_state()
        {
            string state = Unique("State");
            Post("insert_city", new { STATE = state, CITY = "Kochi" });
            Post("insert_city", new { STATE = state, CITY = "Thrissur" });

            JsonElement cities = Get("Get_CITY_Dropdown?state_id=" + state);
            Assert.Equal("Data available", cities.Message());
            // Sequence equality also checks order, so the cities must come back as Kochi and then
            // Thrissur.
            Assert.Equal(new[] { "Kochi", "Thrissur" }, cities.GetProperty("data").EnumerateArray().Select(city => city.GetProperty("text").GetString()));
            Assert.All(cities.GetProperty("data").EnumerateArray(), city => Assert.NotEmpty(city.GetProperty("id").GetString()));
        }

        [Fact]
        public void Get_CITY_Dropdown_for_a_state_with_no_cities_has_no_data()
        {
            JsonElement cities = Get("Get_CITY_Dropdown?state_id=" + Unique("Empty"));
            Assert.Equal(Success, cities.Code());
            Assert.Equal("Data not available", cities.Message());
            // An unknown state still counts as a success; only the message and the null data tell
            // that nothing was found.
            Assert.Equal(JsonValueKind.Null, cities.GetProperty("data").ValueKind);
        }
    }
}
