/*
 * Turns a DemoOrgPreset value into the fixed facts used to set up a demo organization: a user-name
 * slug prefix, a display name, a business category and subcategory, and a short description in
 * Polish, German or English. Every member is a static, stateless switch expression, so calls can
 * come in any order and the same preset always yields the same strings and enum values. Each
 * switch ends in a discard arm, so a preset value with no arm of its own gets a generic restaurant
 * answer instead of an exception. The public Description method only picks a language and hands
 * off to one of three private per-language tables.
 */
namespace DraneTro.Contracts.Identity;

/// <summary>
/// The public mappings must agree with one another for a given preset. MarketStall, Bakery and
/// MallKiosk are the only presets Category puts under Sales, and the only ones Subcategory maps to
/// Stall or Shop; FoodTruck stays under Gastronomy with its own FoodTruck subcategory. Cafe and
/// Pizzeria are spelled out as Restaurant, the same value the fallback arm returns. Worked case:
/// MallKiosk gives "kiosk", "Glow &amp; Wick", Sales and Shop, while a preset with no arm gives
/// "restaurant", "Demo Restaurant", Gastronomy and Restaurant. A new preset needs an arm in every
/// switch, or it quietly takes these fallbacks.
/// </summary>
public static class DemoOrgPresetInfo
{
    /// <summary>
    /// Slug prefix used to mint the demo organization's user names.
    /// </summary>
    public static string SlugPrefix(DemoOrgPreset preset) => preset switch
    {
        DemoOrgPreset.Kebab => "kebab",
        DemoOrgPreset.CoffeeShop => "coffee",
        DemoOrgPreset.FoodTruck => "foodtruck",
        DemoOrgPreset.MarketStall => "stall",
        DemoOrgPreset.FastFood => "fastfood",
        DemoOrgPreset.Cafe => "cafe",
        DemoOrgPreset.Bakery => "bakery",
        DemoOrgPreset.Pizzeria => "pizzeria",
        DemoOrgPreset.BarPub => "barpub",
        DemoOrgPreset.FoodHall => "foodhall",
        DemoOrgPreset.CoffeePoint => "coffeepoint",
        DemoOrgPreset.MallKiosk => "kiosk",
        _ => "restaurant",
    };

    /// <summary>
    /// Display name used for the demo organization itself.
    /// </summary>
    public static string DisplayName(DemoOrgPreset preset) => preset switch
    {
        DemoOrgPreset.Kebab => "Kebab House",
        DemoOrgPreset.CoffeeShop => "Coffee Corner",
        DemoOrgPreset.FoodTruck => "Street Wheels",
        DemoOrgPreset.MarketStall => "Market Stall",
        DemoOrgPreset.FastFood => "Quick Bite",
        DemoOrgPreset.Cafe => "Cafe Bianca",
        DemoOrgPreset.Bakery => "Corner Bakery",
        DemoOrgPreset.Pizzeria => "Forno Vivo",
        DemoOrgPreset.BarPub => "The Copper Tap",
        DemoOrgPreset.FoodHall => "Hala Kitchen",
        DemoOrgPreset.CoffeePoint => "Daily Grind",
        DemoOrgPreset.MallKiosk => "Glow & Wick",
        _ => "Demo Restaurant",
    };

    /// <summary>
    /// Category the tenant is set up under — gastronomy places live under
    /// Gastronomy; a market stall, a bakery and a mall kiosk under Sales.
    /// </summary>
    public static BusinessCategory Category(DemoOrgPreset preset) => preset switch
    {
        DemoOrgPreset.MarketStall => BusinessCategory.Sales,
        DemoOrgPreset.Bakery => BusinessCategory.Sales,
        DemoOrgPreset.MallKiosk => BusinessCategory.Sales,
        _ => BusinessCategory.Gastronomy,
    };

    /// <summary>
    /// Subcategory the tenant is set up under — a food truck is Food Truck, a
    /// market stall is Stall, a bakery or mall kiosk is Shop, a full kitchen is
    /// Restaurant, a counter-service place is Food Point.
    /// </summary>
    public static BusinessSubcategory Subcategory(DemoOrgPreset preset) => preset switch
    {
        DemoOrgPreset.Kebab => BusinessSubcategory.FoodPoint,
        DemoOrgPreset.CoffeeShop => BusinessSubcategory.FoodPoint,
        DemoOrgPreset.FastFood => BusinessSubcategory.FoodPoint,
        DemoOrgPreset.FoodHall => BusinessSubcategory.FoodPoint,
        DemoOrgPreset.CoffeePoint => BusinessSubcategory.FoodPoint,
        DemoOrgPreset.FoodTruck => BusinessSubcategory.FoodTruck,
        DemoOrgPreset.MarketStall => BusinessSubcategory.Stall,
        DemoOrgPreset.Bakery => BusinessSubcategory.Shop,
        DemoOrgPreset.MallKiosk => BusinessSubcategory.Shop,
        DemoOrgPreset.Cafe => BusinessSubcategory.Restaurant,
        DemoOrgPreset.Pizzeria => BusinessSubcategory.Restaurant,
        _ => BusinessSubcategory.Restaurant,
    };

    /// <summary>
    /// A short, object-specific description for the preset's demo business,
    /// written in the requested language (Polish by default).
    /// </summary>
    public static string Description(DemoOrgPreset preset, Common.DemoLanguage language = Common.DemoLanguage.Pl) =>
        language switch
        {
            Common.DemoLanguage.Pl => DescriptionPl(preset),
            Common.DemoLanguage.De => DescriptionDe(preset),
            _ => DescriptionEn(preset),
        };

    /// <summary>
    /// English text, reached from Description for every DemoLanguage value other than Pl and De, so
    /// it also serves any language that has no table of its own. Each of the twelve named presets
    /// has its own sentences, and the discard arm supplies the generic restaurant text. The arms
    /// here run in a different order from the public switches above, where Pizzeria sits between
    /// Bakery and BarPub; order does not matter, since each arm matches a single constant. Example:
    /// Description(DemoOrgPreset.FoodTruck, language) with a language that is neither Pl nor De
    /// returns the food truck sentence below.
    /// </summary>
    private static string DescriptionEn(DemoOrgPreset preset) => preset switch
    {
        DemoOrgPreset.Kebab => "Kebab straight off the rotisserie — meat from the spit, fresh bread and sauces made on site. Quick, to take away and for delivery, from noon until late.",
        DemoOrgPreset.CoffeeShop => "A coffee shop with its own bakery and speciality coffee roasted locally. A place for a morning espresso, quiet work and an afternoon slice of cake.",
        DemoOrgPreset.FoodTruck => "A food truck with burgers and street food straight off the grill. We park at markets, festivals and office yards — check where we are today.",
        DemoOrgPreset.MarketStall => "A market stall with cheese, charcuterie and bread from local producers. Sold by weight, fresh every day, Tuesday to Saturday.",
        DemoOrgPreset.FastFood => "Burgers and pizza straight from the oven, ready in minutes. Eat in, take away or delivered — always cheaper as a set.",
        DemoOrgPreset.Cafe => "A café and an all-day breakfast room — eggs, toast, cakes and good coffee. In the evening a glass of wine and something small to eat.",
        DemoOrgPreset.Bakery => "A bakery with sourdough bread and pastry made through the night. Coffee to take away, cakes to order, open from six in the morning.",
        DemoOrgPreset.BarPub => "A pub with taps from local breweries and a cocktail bar. Snacks to share, live matches on the screens and live music at weekends.",
        DemoOrgPreset.FoodHall => "A kitchen in a food hall — bowls, bao and speciality coffee, handed over at the counter. A short menu, fast lunches and a seat at the shared tables.",
        DemoOrgPreset.CoffeePoint => "Coffee to take away on the way to work — espresso, cold brew and fresh croissants. A small counter, a short queue, cheaper with your own cup.",
        DemoOrgPreset.MallKiosk => "A kiosk in the middle of the mall with hand-poured soy candles, reed diffusers, natural body care and cosmetics. Gift wrapping on the spot, open every day until the mall closes.",
        DemoOrgPreset.Pizzeria => "A pizzeria with a wood-fired oven — dough proved for 48 hours, mozzarella and tomatoes straight from Italy. Pasta, antipasti and house tiramisu. Eat in and take away.",
        _ => "A welcoming restaurant with a varied menu built on fresh, seasonal ingredients. The right place for family dinners, business lunches and special occasions. We put quality and real hospitality first.",
    };

    /// <summary>
    /// Polish text, which is what Description returns when no language argument is passed, because
    /// its parameter defaults to DemoLanguage.Pl; Description(DemoOrgPreset.Bakery) therefore
    /// yields the Polish bakery sentence below. The arms cover the same twelve presets as the
    /// English and German tables, in the same order. A preset given an arm here but not in the
    /// other two tables would show its own text only in Polish and fall back to the generic
    /// restaurant text in English and German.
    /// </summary>
    private static string DescriptionPl(DemoOrgPreset preset) => preset switch
    {
        DemoOrgPreset.Kebab => "Kebab prosto z pieca — mięso z rożna, świeże pieczywo i sosy robione na miejscu. Szybko, na wynos i na dowóz, od południa do późnej nocy.",
        DemoOrgPreset.CoffeeShop => "Kawiarnia z własnym wypiekiem i kawą speciality palona lokalnie. Miejsce na poranne espresso, spokojną pracę i popołudniowe ciasto.",
        DemoOrgPreset.FoodTruck => "Food truck z burgerami i street foodem prosto z grilla. Stoimy na targach, festiwalach i pod biurowcami — sprawdź, gdzie jesteśmy dzisiaj.",
        DemoOrgPreset.MarketStall => "Stoisko na targu z serami, wędlinami i pieczywem od lokalnych dostawców. Sprzedaż na wagę, codziennie świeże, od wtorku do soboty.",
        DemoOrgPreset.FastFood => "Burgery i pizza prosto z pieca, gotowe w kilka minut. Na miejscu, na wynos i w dostawie — zawsze w zestawie taniej.",
        DemoOrgPreset.Cafe => "Kawiarnia i miejsce na śniadania przez cały dzień — jajka, tosty, ciasta i dobra kawa. Wieczorem lampka wina i coś małego do jedzenia.",
        DemoOrgPreset.Bakery => "Piekarnia z chlebem na zakwasie i wypiekami robionymi od nocy. Kawa na wynos, ciasta na zamówienie, otwarte od szóstej rano.",
        DemoOrgPreset.BarPub => "Pub z kranami lokalnych browarów i barem koktajlowym. Do tego przekąski do dzielenia, transmisje meczów i muzyka na żywo w weekendy.",
        DemoOrgPreset.FoodHall => "Kuchnia w hali food hall — miski, bao i kawa speciality, wydawane przy ladzie. Krótkie menu, szybkie lunche i miejsce przy wspólnych stołach.",
        DemoOrgPreset.CoffeePoint => "Kawa na wynos w drodze do pracy — espresso, cold brew i świeże croissanty. Mały punkt, krótka kolejka, własny kubek taniej.",
        DemoOrgPreset.MallKiosk => "Wyspa w galerii handlowej ze świecami sojowymi lanymi ręcznie, dyfuzorami, naturalną pielęgnacją i kosmetykami. Pakowanie na prezent od ręki, otwarte codziennie do zamknięcia galerii.",
        DemoOrgPreset.Pizzeria => "Pizzeria z piecem opalanym drewnem — ciasto dojrzewa 48 godzin, mozzarella i pomidory prosto z Włoch. Makarony, antipasti i domowe tiramisu. Na miejscu i na wynos.",
        _ => "Przytulna restauracja z różnorodnym menu opartym na świeżych, sezonowych składnikach. Idealne miejsce na rodzinne obiady, biznesowe lunche i wyjątkowe okazje. Stawiamy na jakość i wyjątkową gościnność.",
    };

    /// <summary>
    /// German text, chosen by Description only for DemoLanguage.De; for example
    /// Description(DemoOrgPreset.Pizzeria, DemoLanguage.De) returns the wood-fired oven sentence
    /// below. Its twelve named arms match those of the Polish and English tables one for one, and
    /// any unlisted preset gets the generic restaurant sentence. Like the other tables it is a pure
    /// lookup with no shared state, so editing it changes no preset's slug, display name or
    /// category. The strings are plain literals with no placeholders, so callers receive finished
    /// text rather than a format to fill.
    /// </summary>
    private static string DescriptionDe(DemoOrgPreset preset) => preset switch
    {
        DemoOrgPreset.Kebab => "Kebab direkt vom Grillspieß — Fleisch vom Drehspieß, frisches Brot und Saucen aus eigener Herstellung. Schnell, zum Mitnehmen und zur Lieferung, von mittags bis spät in die Nacht.",
        DemoOrgPreset.CoffeeShop => "Ein Coffeeshop mit eigener Backstube und lokal geröstetem Speciality-Kaffee. Ein Ort für den Espresso am Morgen, ruhiges Arbeiten und ein Stück Kuchen am Nachmittag.",
        DemoOrgPreset.FoodTruck => "Ein Food Truck mit Burgern und Street Food direkt vom Grill. Wir stehen auf Märkten, Festivals und vor Bürohäusern — schau nach, wo wir heute sind.",
        DemoOrgPreset.MarketStall => "Ein Marktstand mit Käse, Wurstwaren und Brot von Erzeugern aus der Region. Verkauf nach Gewicht, täglich frisch, von Dienstag bis Samstag.",
        DemoOrgPreset.FastFood => "Burger und Pizza frisch aus dem Ofen, in wenigen Minuten fertig. Zum Hieressen, zum Mitnehmen und zur Lieferung — im Menü immer günstiger.",
        DemoOrgPreset.Cafe => "Ein Café mit Frühstück den ganzen Tag — Eier, Toast, Kuchen und guter Kaffee. Abends ein Glas Wein und eine Kleinigkeit dazu.",
        DemoOrgPreset.Bakery => "Eine Bäckerei mit Sauerteigbrot und Gebäck, das über Nacht entsteht. Kaffee zum Mitnehmen, Torten auf Bestellung, geöffnet ab sechs Uhr morgens.",
        DemoOrgPreset.BarPub => "Ein Pub mit Zapfhähnen lokaler Brauereien und einer Cocktailbar. Dazu Snacks zum Teilen, Spiele auf den Bildschirmen und am Wochenende Live-Musik.",
        DemoOrgPreset.FoodHall => "Eine Küche in der Food Hall — Bowls, Bao und Speciality-Kaffee, Ausgabe an der Theke. Kurze Karte, schnelle Mittagessen und ein Platz an den gemeinsamen Tischen.",
        DemoOrgPreset.CoffeePoint => "Kaffee zum Mitnehmen auf dem Weg zur Arbeit — Espresso, Cold Brew und frische Croissants. Kleiner Tresen, kurze Schlange, mit eigenem Becher günstiger.",
        DemoOrgPreset.MallKiosk => "Eine Verkaufsinsel mitten im Einkaufszentrum mit handgegossenen Sojakerzen, Raumdüften, natürlicher Körperpflege und Kosmetik. Geschenkverpackung sofort, täglich geöffnet bis Ladenschluss.",
        DemoOrgPreset.Pizzeria => "Eine Pizzeria mit Holzofen — der Teig reift 48 Stunden, Mozzarella und Tomaten kommen direkt aus Italien. Pasta, Antipasti und hausgemachtes Tiramisu. Zum Hieressen und zum Mitnehmen.",
        _ => "Ein einladendes Restaurant mit einer abwechslungsreichen Karte aus frischen, saisonalen Zutaten. Der richtige Ort für Familienessen, Geschäftsessen und besondere Anlässe. Qualität und echte Gastfreundschaft stehen bei uns an erster Stelle.",
    };
}
