/*
 * Holds a fixed table of demo strings and converts them between English, Polish and German in both
 * directions. Each row carries English, Polish and German text plus a Key flag. Localize looks a
 * string up by its exact English and returns the Polish or German column, leaving anything
 * unmatched as it came in. ToEnglish goes the other way, but only for rows flagged Key, turning a
 * Polish or German label back into its English form. Both directions read dictionaries built once
 * from the table when the type is first initialized. The table's declaration must therefore stay
 * above them, and the results never change afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DraneTro.Contracts.Common;

/// <summary>
/// Demo seed data, authored in one language (English). It is kept in that canonical
/// language and translated to the display language on the way out.
/// </summary>
public static class DemoText
{
    /// <summary>
    /// One row of the table: the English text in En, its Polish and German counterparts in Pl and
    /// De, and Key, which defaults to false. A row written with Key: false, or with a bare false,
    /// behaves exactly like one that omits it, and a bare true as the fourth argument means the
    /// same as Key: true. Key only decides whether BuildReverseMap includes the row; Localize reads
    /// every row regardless of it. As a positional record, each instance compares by its four
    /// values, and its properties cannot be reassigned after construction.
    /// </summary>
    public sealed record Entry(string En, string Pl, string De, bool Key = false);

    // `Key` marks fixtures that ship as stable identifiers — category, product and option names —
    // rather than as display copy. `ToEnglish` folds their translations back into the identifier,
    // so replaying a non-English order against these rows matches the same as an English one.
    private static readonly Entry[] All = new Entry[]
    {
        // Canteen
        new("Soup", "Zupy", "Suppen", Key: true),
        new("Soups and broths", "Zupy i buliony", "Suppen und Brühen"),
        new("Main Dishes", "Dania główne", "Hauptgerichte", Key: true),
        new("Main courses", "Dania główne", "Hauptspeisen"),
        new("Soft Drinks", "Napoje bezalkoholowe", "Alkoholfreie Getränke", Key: true),
        new("Non-alcoholic beverages", "Napoje bez alkoholu", "Getränke ohne Alkohol"),
        new("Alcohol", "Alkohole", "Alkohol", Key: true),
        new("Alcoholic beverages", "Napoje alkoholowe", "Alkoholische Getränke"),

        // Burger bar
        new("Kebabs", "Kebaby", "Kebabs", Key: true),
        new("From the grill", "Prosto z grilla", "Vom Grill"),
        new("Sides", "Dodatki", "Beilagen", Key: true),
        new("Sides and sweets", "Dodatki i słodkości", "Beilagen und Süßes"),
        new("Beer on tap and bottled", "Piwo z kranu i butelkowe", "Bier vom Fass und aus der Flasche"),

        // Coffee shop
        new("Coffee", "Kawa", "Kaffee", Key: true),
        new("Espresso bar", "Bar espresso", "Espressobar"),
        new("Tea", "Herbata", "Tee", Key: true),
        new("Leaf and herbal teas", "Herbaty liściaste i ziołowe", "Blatt- und Kräutertees"),
        new("Cold Drinks", "Zimne napoje", "Kalte Getränke", Key: true),
        new("Chilled and iced drinks", "Napoje schłodzone i z lodem", "Gekühlte Getränke und Eisgetränke"),
        new("Bakery", "Wypieki", "Backwaren", Key: true),
        new("Baked on site every morning", "Pieczone na miejscu każdego ranka", "Jeden Morgen frisch vor Ort gebacken"),

        // Street food
        new("Street Food", "Street food", "Street Food", Key: true),
        new("Straight off the grill", "Prosto z grilla", "Direkt vom Grill"),
        new("Fried and loaded", "Smażone i obłożone", "Frittiert und belegt"),
        new("Drinks", "Napoje", "Getränke", Key: true),
        new("Cans, juice and coffee", "Puszki, soki i kawa", "Dosen, Saft und Kaffee"),

        // Deli
        new("Cheese & Charcuterie", "Sery i wędliny", "Käse & Wurstwaren", Key: true),
        new("Sliced to order", "Krojone na miejscu", "Frisch aufgeschnitten"),
        new("Bread & Pastry", "Pieczywo i wypieki", "Brot & Gebäck", Key: true),
        new("Baked this morning", "Pieczone dziś rano", "Heute Morgen gebacken"),
        new("Preserves", "Przetwory", "Eingemachtes", Key: true),
        new("Jars, honey and olives", "Słoiki, miód i oliwki", "Gläser, Honig und Oliven"),
        new("Juice and cold drinks", "Soki i zimne napoje", "Säfte und kalte Getränke"),

        // Stall
        new("Burgers", "Burgery", "Burger", Key: true),
        new("Pizza", "Pizza", "Pizza", Key: true),
        new("Stone oven, 32 cm", "Piec kamienny, 32 cm", "Steinofen, 32 cm"),
        new("Fried and shareable", "Smażone do dzielenia", "Frittiert und zum Teilen"),
        new("Cold and hot", "Zimne i ciepłe", "Kalt und heiß"),

        // Welcome snack bar
        new("Breakfast", "Śniadania", "Frühstück", Key: true),
        new("Served all day", "Podawane przez cały dzień", "Den ganzen Tag serviert"),
        new("Lunch", "Lunch", "Mittagessen", Key: true),
        new("Soups, salads and toast", "Zupy, sałatki i tosty", "Suppen, Salate und Toast"),
        new("Cakes", "Ciasta", "Kuchen", Key: true),
        new("Baked next door", "Pieczone obok", "Nebenan gebacken"),
        new("Coffee, tea and juice", "Kawa, herbata i soki", "Kaffee, Tee und Saft"),

        // Dinner hall
        new("Wine", "Wino", "Wein", Key: true),
        new("By the glass or bottle", "Na kieliszki lub butelki", "Glasweise oder als Flasche"),
        new("Bread", "Chleb", "Brot", Key: true),
        new("Baked through the night", "Pieczone przez całą noc", "Über Nacht gebacken"),
        new("Pastry", "Rogale i ciastka", "Feingebäck", Key: true),
        new("Butter and lamination", "Masło i ciasto francuskie", "Butter und Blätterteig"),
        new("By the slice or whole", "Na kawałki lub w całości", "Als Stück oder ganz"),

        // Airport lounge
        new("To have here or take away", "Na miejscu lub na wynos", "Zum Hieressen oder Mitnehmen"),
        new("From the wood oven", "Z pieca opalanego drewnem", "Aus dem Holzofen"),
        new("Kitchen", "Kuchnia", "Küche", Key: true),
        new("Antipasti, pasta, dolci", "Antipasti, makarony, dolci", "Antipasti, Pasta, Dolci"),
        new("Beer and wine", "Piwo i wino", "Bier und Wein"),
        new("Beer", "Piwo", "Bier", Key: true),
        new("On tap and by the bottle", "Z kranu i w butelkach", "Vom Fass und aus der Flasche"),

        // Cocktail bar
        new("Cocktails", "Koktajle", "Cocktails", Key: true),
        new("Mixed at the bar", "Mieszane przy barze", "An der Bar gemixt"),
        new("Wine & Spirits", "Wina i alkohole mocne", "Wein & Spirituosen", Key: true),
        new("By the glass", "Na kieliszki", "Glasweise"),
        new("Bar Snacks", "Przekąski barowe", "Bar-Snacks", Key: true),
        new("Food to share", "Jedzenie do dzielenia", "Essen zum Teilen"),

        // Noodle truck
        new("Bowls", "Miski", "Bowls", Key: true),
        new("Rice, noodles and greens", "Ryż, makaron i warzywa", "Reis, Nudeln und Gemüse"),
        new("Buns & Wraps", "Bułki i wrapy", "Buns & Wraps", Key: true),
        new("In the hand", "Prosto do ręki", "Für die Hand"),

        // Pop-up bakery
        new("Speciality, roasted local", "Speciality, palona lokalnie", "Speciality, lokal geröstet"),
        new("Sweets", "Słodycze", "Süßes", Key: true),
        new("Cake and pastry", "Ciasta i wypieki", "Kuchen und Gebäck"),

        // Pop-up bar
        new("Cold & Tea", "Zimne i herbata", "Kalt & Tee", Key: true),
        new("Over ice, or brewed", "Z lodem lub parzone", "Auf Eis oder gebrüht"),

        // Food truck
        new("Meat", "Mięso", "Fleisch", Key: false),
        new("Meat dishes", "Dania mięsne", "Fleischgerichte"),
        new("Fish & Chicken", "Ryby i drób", "Fisch & Geflügel", Key: false),
        new("Fish and poultry", "Ryby i drób", "Fisch und Geflügel"),

        // Espresso bar
        new("Hot Drinks", "Ciepłe napoje", "Heiße Getränke", Key: false),
        new("Hot beverages", "Napoje na ciepło", "Warme Getränke"),
        new("Cold beverages", "Napoje na zimno", "Kalte Getränke"),

        // Pub
        new("Beers", "Piwa", "Biere", Key: false),
        new("Wines", "Wina", "Weine", Key: false),

        // Döner kebab
        new("Wraps", "Wrapy", "Wraps", Key: false),
        new("Kebabs in bread", "Kebaby w pieczywie", "Kebabs im Brot", Key: false),
        new("Plates", "Talerze", "Teller", Key: false),
        new("Served on a plate", "Podawane na talerzu", "Auf dem Teller serviert", Key: false),
        new("Cold", "Zimne", "Kalt", Key: false),
        new("Cold drinks", "Napoje zimne", "Kalte Drinks", Key: false),
        new("Hot", "Na ciepło", "Heiß", Key: true),
        new("Hot drinks", "Napoje ciepłe", "Warme Drinks", Key: false),

        // Espresso
        new("Espresso Based", "Na bazie espresso", "Auf Espressobasis", Key: false),
        new("Espresso and milk drinks", "Espresso i napoje mleczne", "Espresso und Milchgetränke", Key: false),

        // Tea house
        new("Filter", "Przelew", "Filter", Key: false),
        new("Brewed coffee", "Kawa przelewowa", "Filterkaffee", Key: false),

        // Bakery
        new("Sweet", "Słodkie", "Süß", Key: false),
        new("Cakes and pastries", "Ciasta i wypieki", "Kuchen und Gebäck", Key: false),
        new("Savoury", "Wytrawne", "Herzhaft", Key: false),
        new("Sandwiches and bagels", "Kanapki i bajgle", "Sandwiches und Bagels", Key: false),

        // Burger house
        new("Rolls", "Bułki", "Brötchen", Key: false),
        new("Buns and wraps", "Bułki i wrapy", "Buns und Wraps", Key: false),

        // Cheese shop
        new("Cheese", "Sery", "Käse", Key: false),
        new("Hard and soft cheese", "Sery twarde i miękkie", "Hart- und Weichkäse", Key: false),
        new("Charcuterie", "Wędliny", "Wurstwaren", Key: false),
        new("Cured meats", "Mięsa dojrzewające", "Pökelfleisch", Key: false),

        // Burger truck
        new("Beef", "Wołowina", "Rind", Key: true),
        new("Beef burgers", "Burgery wołowe", "Rinderburger", Key: false),
        new("Chicken", "Kurczak", "Hähnchen", Key: true),
        new("Chicken burgers", "Burgery z kurczakiem", "Hähnchenburger", Key: false),
        new("Classics", "Klasyki", "Klassiker", Key: false),
        new("The usual suspects", "Stałe pozycje", "Die üblichen Verdächtigen", Key: false),

        // Brunch cafe
        new("Eggs", "Jaja", "Eier", Key: false),
        new("Eggs and toast", "Jaja i tosty", "Eier und Toast", Key: false),
        new("Pancakes and bowls", "Pancakes i miski", "Pancakes und Bowls", Key: false),

        // Bakery counter
        new("Espresso based", "Na bazie espresso", "Espressobasiert", Key: false),
        new("Leaf and herbal", "Liściaste i ziołowe", "Blatt und Kräuter", Key: false),
        new("Juice and iced drinks", "Soki i napoje z lodem", "Säfte und Eisgetränke", Key: false),
        new("Sourdough", "Na zakwasie", "Sauerteig", Key: false),
        new("Long fermentation", "Długa fermentacja", "Lange Teigführung", Key: false),
        new("Small bread", "Małe pieczywo", "Kleingebäck", Key: false),
        new("Sweet pastry", "Wypieki słodkie", "Süßes Gebäck", Key: false),
        new("Savoury pastry", "Wypieki wytrawne", "Herzhaftes Gebäck", Key: false),

        // Pizza oven
        new("Specials", "Specjały", "Spezialitäten", Key: false),
        new("House pizzas", "Pizze firmowe", "Pizzen des Hauses", Key: false),

        // Osteria
        new("Antipasti", "Antipasti", "Antipasti", Key: false),
        new("To start", "Na początek", "Zum Anfang", Key: false),
        new("Pasta", "Makarony", "Pasta", Key: false),
        new("Made to order", "Robione na zamówienie", "Auf Bestellung zubereitet", Key: false),
        new("Dolci", "Dolci", "Dolci", Key: false),
        new("Desserts", "Desery", "Desserts", Key: false),

        // Beer garden
        new("On Tap", "Z kranu", "Vom Fass", Key: false),
        new("Draught", "Lane", "Fassbier", Key: false),
        new("Bottled", "Butelkowane", "Flaschen", Key: false),
        new("Bottles & cans", "Butelki i puszki", "Flaschen & Dosen", Key: false),

        // Cocktail lounge
        new("Spirits", "Alkohole mocne", "Spirituosen", Key: false),
        new("Shots & pours", "Shoty i drinki", "Shots & Longdrinks", Key: false),
        new("Over ice", "Z lodem", "Auf Eis", Key: false),

        // Kitchen
        new("Main kitchen station", "Główne stanowisko kuchenne", "Hauptstation der Küche", Key: false),

        // Burger Grill
        new("Grill", "Grill", "Grill", Key: false),
        new("Grill station", "Stanowisko grillowe", "Grillstation", Key: false),
        new("Non-alcoholic drinks station", "Stanowisko napojów bezalkoholowych", "Station für alkoholfreie Getränke", Key: false),

        // Bar
        new("Bar", "Bar", "Bar", Key: false),
        new("Bar station", "Stanowisko barowe", "Barstation", Key: false),

        // Kebab House
        new("Rotisserie and grill", "Rożno i grill", "Grillspieß und Grill", Key: false),

        // Stall
        new("Fryer and cold prep", "Frytkownica i zimna kuchnia", "Fritteuse und kalte Küche", Key: false),

        // Burger Bar
        new("Bakery counter and cold prep", "Lada piekarnicza i zimna kuchnia", "Backtheke und kalte Küche", Key: false),
        new("Griddle and grill", "Płyta grillowa i grill", "Grillplatte und Grill", Key: false),
        new("Fryer", "Frytkownica", "Fritteuse", Key: false),
        new("Fryer and sides", "Frytkownica i dodatki", "Fritteuse und Beilagen", Key: false),
        new("Window", "Okienko", "Ausgabefenster", Key: false),
        new("Drinks and service window", "Napoje i okienko wydawcze", "Getränke und Ausgabefenster", Key: false),
        new("Counter", "Lada", "Theke", Key: false),
        new("Scales and slicer", "Waga i krajalnica", "Waage und Aufschnittmaschine", Key: false),
        new("Burger grill", "Grill do burgerów", "Burgergrill", Key: false),
        new("Pizza Oven", "Piec do pizzy", "Pizzaofen", Key: false),
        new("Stone oven", "Piec kamienny", "Steinofen", Key: false),
        new("Drinks counter", "Lada z napojami", "Getränketheke", Key: false),
        new("Brunch kitchen", "Kuchnia brunchowa", "Brunchküche", Key: false),
        new("Bakery Counter", "Lada piekarnicza", "Backtheke", Key: false),
        new("Bread, pastry and cakes", "Chleb, wypieki i ciasta", "Brot, Gebäck und Kuchen", Key: false),
        new("Coffee Bar", "Bar kawowy", "Kaffeebar", Key: false),
        new("Espresso machine", "Ekspres do kawy", "Espressomaschine", Key: false),
        new("Wood-fired stone oven", "Piec kamienny opalany drewnem", "Holzbefeuerter Steinofen", Key: false),
        new("Pasta and cold prep", "Makarony i zimna kuchnia", "Pasta und kalte Küche", Key: false),
        new("Taps, back bar and shaker", "Krany, zaplecze baru i shaker", "Zapfhähne, Backbar und Shaker", Key: false),
        new("Fryer and grill", "Frytkownica i grill", "Fritteuse und Grill", Key: false),
        new("Pass", "Wydawka", "Pass", Key: false),
        new("Counter hand-off", "Wydawanie przy ladzie", "Übergabe an der Theke", Key: false),
        new("Wok, fryer and grill", "Wok, frytkownica i grill", "Wok, Fritteuse und Grill", Key: false),
        new("The whole stand", "Całe stoisko", "Der gesamte Stand", Key: false),

        // CANTEEN → Soup
        new("Tomato Soup", "Zupa pomidorowa", "Tomatensuppe", true),
        new("Classic tomato cream soup", "Klasyczny krem pomidorowy", "Klassische Tomatencremesuppe"),
        new("Mushroom Cream Soup", "Krem z pieczarek", "Pilzcremesuppe", true),
        new("Creamy wild mushroom soup", "Kremowa zupa z leśnych grzybów", "Cremige Waldpilzsuppe"),
        new("Chicken Broth", "Rosół z kurczaka", "Hühnerbrühe", true),
        new("Rich chicken broth with vegetables", "Esencjonalny rosół z warzywami", "Kräftige Hühnerbrühe mit Gemüse"),

        // CANTEEN → Main Dishes
        new("Ribeye Steak", "Stek ribeye", "Ribeye-Steak", true),
        new("Juicy beef ribeye with seasonal sides", "Soczysty ribeye z sezonowymi dodatkami", "Saftiges Rib-Eye mit saisonalen Beilagen"),
        new("Pork Chop", "Kotlet schabowy", "Schweinekotelett", true),
        new("Grilled pork chop with herbs", "Grillowany kotlet wieprzowy z ziołami", "Gegrilltes Schweinekotelett mit Kräutern"),
        new("Beef Ragout", "Ragout wołowe", "Rindsragout", true),
        new("Slow-braised beef ragout with polenta", "Wolno duszone ragout wołowe z polentą", "Langsam geschmortes Rindsragout mit Polenta"),
        new("Grilled Salmon", "Grillowany łosoś", "Gegrillter Lachs", true),
        new("Atlantic salmon with lemon butter sauce", "Łosoś atlantycki w sosie cytrynowo-maślanym", "Atlantiklachs mit Zitronen-Butter-Sauce"),
        new("Chicken Caesar", "Cezar z kurczakiem", "Caesar mit Hähnchen", true),
        new("Grilled chicken breast with caesar salad", "Grillowana pierś z kurczaka z sałatką cezar", "Gegrillte Hähnchenbrust mit Caesar-Salat"),
        new("Pan-Fried Trout", "Pstrąg z patelni", "Gebratene Forelle", true),
        new("Whole trout with almonds and capers", "Pstrąg w całości z migdałami i kaparami", "Ganze Forelle mit Mandeln und Kapern"),
        new("Classic Cheeseburger", "Klasyczny cheeseburger", "Klassischer Cheeseburger", true),
        new("Beef patty, cheddar, lettuce, tomato", "Wołowina, cheddar, sałata, pomidor", "Rindfleisch, Cheddar, Salat, Tomate"),
        new("BBQ Bacon Burger", "Burger BBQ z boczkiem", "BBQ-Bacon-Burger", true),
        new("Smoky BBQ, crispy bacon, cheddar", "Dymne BBQ, chrupiący boczek, cheddar", "Rauchiges BBQ, knuspriger Bacon, Cheddar"),
        new("Veggie Burger", "Burger wegetariański", "Veggie-Burger", true),
        new("Plant-based patty with avocado and sriracha", "Kotlet roślinny z awokado i sriracha", "Pflanzliches Patty mit Avocado und Sriracha"),
        new("Combo Fries", "Frytki do zestawu", "Combo-Pommes", true),
        new("Crispy fries — only available in a combo", "Chrupiące frytki — dostępne tylko w zestawie", "Knusprige Pommes — nur im Combo erhältlich"),

        // CANTEEN → Soft Drinks
        new("Espresso", "Espresso", "Espresso", true),
        new("Rich Italian espresso", "Mocne włoskie espresso", "Kräftiger italienischer Espresso"),
        new("Cappuccino", "Cappuccino", "Cappuccino", true),
        new("Espresso with steamed milk foam", "Espresso z pianką z mleka", "Espresso mit aufgeschäumter Milch"),
        new("Green Tea", "Zielona herbata", "Grüner Tee", true),
        new("Japanese sencha green tea", "Japońska zielona herbata sencha", "Japanischer Sencha-Grüntee"),
        new("Fresh Lemonade", "Świeża lemoniada", "Frische Limonade", true),
        new("Freshly squeezed lemonade", "Świeżo wyciskana lemoniada", "Frisch gepresste Limonade"),
        new("Iced Coffee", "Kawa mrożona", "Eiskaffee", true),
        new("Cold-brew coffee over ice", "Kawa cold brew z lodem", "Cold-Brew-Kaffee auf Eis"),
        new("Orange Juice", "Sok pomarańczowy", "Orangensaft", true),
        new("Freshly squeezed orange juice", "Świeżo wyciskany sok pomarańczowy", "Frisch gepresster Orangensaft"),

        // CANTEEN → Alcohol
        new("Draft Beer", "Piwo z kranu", "Bier vom Fass", true),
        new("Fresh draft lager on tap", "Świeży lager z kranu", "Frisches Lager vom Fass"),
        new("Heineken", "Heineken", "Heineken", true),
        new("Dutch premium lager bottle", "Holenderski lager premium w butelce", "Holländisches Premium-Lager in der Flasche"),
        new("Corona Extra", "Corona Extra", "Corona Extra", true),
        new("Mexican pale lager with lime", "Meksykański jasny lager z limonką", "Mexikanisches helles Lager mit Limette"),
        new("House Red Wine", "Wino czerwone domu", "Hauswein rot", true),
        new("Smooth house red wine", "Łagodne czerwone wino domu", "Weicher roter Hauswein"),
        new("House White Wine", "Wino białe domu", "Hauswein weiß", true),
        new("Crisp house white wine", "Wytrawne białe wino domu", "Frischer weißer Hauswein"),
        new("Rosé Wine", "Wino różowe", "Roséwein", true),
        new("Refreshing dry rosé", "Orzeźwiające wytrawne rosé", "Erfrischender trockener Rosé"),
        new("Mojito", "Mojito", "Mojito", true),
        new("Rum, mint, lime, sugar, soda", "Rum, mięta, limonka, cukier, woda gazowana", "Rum, Minze, Limette, Zucker, Soda"),
        new("Margarita", "Margarita", "Margarita", true),
        new("Tequila, triple sec, lime juice", "Tequila, triple sec, sok z limonki", "Tequila, Triple Sec, Limettensaft"),
        new("Aperol Spritz", "Aperol Spritz", "Aperol Spritz", true),
        new("Aperol, prosecco, soda water, orange slice", "Aperol, prosecco, woda gazowana, plaster pomarańczy", "Aperol, Prosecco, Sodawasser, Orangenscheibe"),

        // Combos (Canteen)
        new("Burger Combo", "Zestaw burgerowy", "Burger-Combo", true),
        new("Cheeseburger, crispy fries and a fresh lemonade — save 10%", "Cheeseburger, chrupiące frytki i świeża lemoniada — taniej o 10%", "Cheeseburger, knusprige Pommes und eine frische Limonade — 10% sparen"),
        new("Steak & Wine", "Stek z winem", "Steak & Wein", true),
        new("Ribeye steak, a glass of house red and a tomato soup starter", "Stek ribeye, kieliszek czerwonego wina domu i zupa pomidorowa na start", "Rib-Eye-Steak, ein Glas roter Hauswein und eine Tomatensuppe vorweg"),

        // CANTEEN → Kebabs
        new("Doner Kebab", "Kebab z rożna", "Döner Kebab", true),
        new("From the rotisserie with salad and sauce in pita — choose your meat", "Z rożna, z sałatką i sosem w picie — wybierz mięso", "Vom Grillspieß mit Salat und Sauce im Fladenbrot — Fleisch zur Wahl"),
        new("Falafel Wrap", "Wrap z falafelem", "Falafel-Wrap", true),
        new("Crisp falafel, hummus and pickled vegetables", "Chrupiący falafel, hummus i kiszone warzywa", "Knuspriger Falafel, Hummus und eingelegtes Gemüse"),
        new("Lahmacun", "Lahmacun", "Lahmacun", true),
        new("Thin flatbread with minced meat, rolled with salad", "Cienki placek z mięsem mielonym, zwijany z sałatką", "Dünnes Fladenbrot mit Hackfleisch, mit Salat gerollt"),
        new("Kebab Plate", "Kebab na talerzu", "Kebab-Teller", true),
        new("Meat, fries, salad and two sauces", "Mięso, frytki, sałatka i dwa sosy", "Fleisch, Pommes, Salat und zwei Saucen"),
        new("Adana Kebab", "Kebab Adana", "Adana Kebab", true),
        new("Spiced minced lamb skewer with bulgur and grilled peppers", "Szaszłyk z mielonej jagnięciny z bulgurem i grillowaną papryką", "Würziger Lammhackspieß mit Bulgur und gegrillter Paprika"),

        // BURGER BAR → Sides
        new("Fries", "Frytki", "Pommes frites", true),
        new("Crispy fries with salt", "Chrupiące frytki z solą", "Knusprige Pommes mit Salz"),
        new("Hummus", "Hummus", "Hummus", true),
        new("Chickpea hummus with olive oil and warm pita", "Hummus z ciecierzycy z oliwą i ciepłą pitą", "Kichererbsen-Hummus mit Olivenöl und warmem Fladenbrot"),
        new("Shepherd's Salad", "Sałatka pasterska", "Hirtensalat", true),
        new("Tomato, cucumber, onion, parsley and lemon", "Pomidor, ogórek, cebula, pietruszka i cytryna", "Tomate, Gurke, Zwiebel, Petersilie und Zitrone"),
        new("Baklava", "Baklava", "Baklava", true),
        new("Pistachio baklava, two pieces", "Baklava pistacjowa, dwa kawałki", "Pistazien-Baklava, zwei Stück"),
        new("Ayran", "Ayran", "Ayran", true),
        new("Chilled salted yoghurt drink", "Schłodzony słony napój jogurtowy", "Gekühltes salziges Joghurtgetränk"),
        new("Turkish tea served in a tulip glass", "Turecka herbata w szklance tulipan", "Türkischer Tee im Tulpenglas"),

        // Combos (Burger Bar)
        new("Kebab Menu", "Zestaw kebab", "Kebab-Menü", true),
        new("Doner kebab, fries and a fresh lemonade — save 10%", "Kebab z rożna, frytki i świeża lemoniada — taniej o 10%", "Döner Kebab, Pommes und eine frische Limonade — 10% sparen"),

        // STREET FOOD → Coffee
        new("Latte", "Latte", "Latte", true),
        new("Espresso with a lot of steamed milk", "Espresso z dużą ilością spienionego mleka", "Espresso mit viel aufgeschäumter Milch"),
        new("Flat White", "Flat White", "Flat White", true),
        new("Double ristretto with microfoam", "Podwójne ristretto z mikropianką", "Doppelter Ristretto mit Mikroschaum"),
        new("Mocha", "Mocha", "Mocha", true),
        new("Espresso, chocolate and steamed milk", "Espresso, czekolada i spienione mleko", "Espresso, Schokolade und aufgeschäumte Milch"),
        new("Americano", "Americano", "Americano", true),
        new("Espresso lengthened with hot water", "Espresso wydłużone gorącą wodą", "Mit heißem Wasser verlängerter Espresso"),
        new("Filter Coffee", "Kawa przelewowa", "Filterkaffee", true),
        new("Single-origin batch brew", "Kawa single origin parzona przelewowo", "Single-Origin-Batch-Brew"),
        new("Herbal Infusion", "Napar ziołowy", "Kräutertee", true),
        new("Mint, camomile or rooibos", "Mięta, rumianek lub rooibos", "Minze, Kamille oder Rooibos"),
        new("Chai Latte", "Chai Latte", "Chai Latte", true),
        new("Spiced black tea with steamed milk", "Korzenna czarna herbata ze spienionym mlekiem", "Gewürzter Schwarztee mit aufgeschäumter Milch"),
        new("Croissant", "Croissant", "Croissant", true),
        new("All-butter croissant, baked this morning", "Croissant na maśle, pieczony dziś rano", "Butter-Croissant, heute Morgen gebacken"),
        new("Cheesecake", "Sernik", "Käsekuchen", true),
        new("New York style, with a berry coulis", "W stylu nowojorskim, z sosem owocowym", "New-York-Style mit Beerencoulis"),
        new("Cinnamon Roll", "Bułka cynamonowa", "Zimtschnecke", true),
        new("Warm cinnamon roll with cream cheese icing", "Ciepła bułka cynamonowa z lukrem serkowym", "Warme Zimtschnecke mit Frischkäseglasur"),
        new("Banana Bread", "Chlebek bananowy", "Bananenbrot", true),
        new("Banana and walnut loaf, toasted on request", "Ciasto bananowe z orzechami, opiekane na życzenie", "Bananen-Walnuss-Kuchen, auf Wunsch getoastet"),
        new("Salmon Bagel", "Bajgiel z łososiem", "Lachs-Bagel", true),
        new("Smoked salmon, cream cheese, dill", "Łosoś wędzony, serek śmietankowy, koperek", "Räucherlachs, Frischkäse, Dill"),
        new("Cheese Toastie", "Tost z serem", "Käsetoast", true),
        new("Sourdough, mature cheddar, grilled", "Zakwasowy chleb, dojrzały cheddar, opiekany", "Sauerteigbrot, gereifter Cheddar, gegrillt"),

        // STREET FOOD → Street Food
        new("Breakfast Set", "Zestaw śniadaniowy", "Frühstücksset", true),
        new("Any espresso drink and a fresh croissant", "Dowolna kawa na espresso i świeży croissant", "Ein Espressogetränk nach Wahl und ein frisches Croissant"),
        new("Pulled Pork Bun", "Bułka z pulled pork", "Pulled-Pork-Brötchen", true),
        new("Slow-cooked pork, slaw and pickles", "Wolno pieczona wieprzowina, surówka i ogórki", "Langsam gegartes Schweinefleisch, Krautsalat und Gurken"),
        new("Loaded Hot Dog", "Hot dog z dodatkami", "Belegter Hot Dog", true),
        new("Frankfurter, crispy onion, mustard, ketchup", "Parówka, chrupiąca cebulka, musztarda, ketchup", "Wiener, Röstzwiebeln, Senf, Ketchup"),
        new("Chicken Wrap", "Wrap z kurczakiem", "Hähnchen-Wrap", true),
        new("Grilled chicken, salad and garlic sauce", "Grillowany kurczak, sałatka i sos czosnkowy", "Gegrilltes Hähnchen, Salat und Knoblauchsauce"),
        new("Loaded Fries", "Frytki z dodatkami", "Belegte Pommes", true),
        new("Fries with melted cheddar and bacon", "Frytki z roztopionym cheddarem i boczkiem", "Pommes mit geschmolzenem Cheddar und Bacon"),
        new("Onion Rings", "Krążki cebulowe", "Zwiebelringe", true),
        new("Beer-battered onion rings", "Krążki cebulowe w cieście piwnym", "Zwiebelringe im Bierteig"),
        new("Chicken Nuggets", "Nuggetsy z kurczaka", "Chicken Nuggets", true),
        new("Six pieces with a dip of your choice", "Sześć sztuk z wybranym dipem", "Sechs Stück mit einem Dip nach Wahl"),

        // STREET FOOD → Drinks
        new("Apple Juice", "Sok jabłkowy", "Apfelsaft", true),
        new("Cloudy apple juice, chilled", "Sok jabłkowy tłoczony, schłodzony", "Naturtrüber Apfelsaft, gekühlt"),
        new("Truck Menu", "Zestaw z food trucka", "Truck-Menü", true),
        new("Any classic burger, fries and a fresh lemonade — save 10%", "Dowolny klasyczny burger, frytki i świeża lemoniada — taniej o 10%", "Ein klassischer Burger nach Wahl, Pommes und eine frische Limonade — 10% sparen"),

        // DELI → Cheese & Charcuterie
        new("Aged Gouda", "Gouda dojrzewająca", "Gereifter Gouda", true),
        new("24-month Dutch gouda, sold by weight", "Holenderska gouda 24-miesięczna, sprzedawana na wagę", "24 Monate gereifter holländischer Gouda, Verkauf nach Gewicht"),
        new("Goat Cheese", "Ser kozi", "Ziegenkäse", true),
        new("Fresh log, mild and creamy", "Świeży, łagodny i kremowy", "Frische Rolle, mild und cremig"),
        new("Blue Cheese", "Ser pleśniowy", "Blauschimmelkäse", true),
        new("Sharp blue, cut from the wheel", "Ostry ser pleśniowy, krojony z krążka", "Kräftiger Blauschimmel, vom Laib geschnitten"),
        new("Smoked Ham", "Szynka wędzona", "Geräucherter Schinken", true),
        new("Chorizo", "Chorizo", "Chorizo", true),
        new("Spanish paprika sausage", "Hiszpańska kiełbasa paprykowa", "Spanische Paprikawurst"),

        // DELI → Bread & Pastry
        new("Sourdough Loaf", "Chleb na zakwasie", "Sauerteigbrot", true),
        new("Long-fermented, dark crust", "Długo fermentowany, ciemna skórka", "Lange geführt, dunkle Kruste"),
        new("Rye Bread", "Chleb żytni", "Roggenbrot", true),
        new("Dense rye with sunflower seeds", "Zwarty żytni ze słonecznikiem", "Kompaktes Roggenbrot mit Sonnenblumenkernen"),
        new("All-butter croissant", "Croissant na maśle", "Butter-Croissant"),
        new("Honey Jar", "Miód w słoiku", "Honigglas", true),
        new("Wildflower honey, 400 g jar", "Miód wielokwiatowy, słoik 400 g", "Wildblütenhonig, 400-g-Glas"),
        new("Marinated Olives", "Oliwki marynowane", "Marinierte Oliven", true),
        new("Green olives with garlic and herbs", "Zielone oliwki z czosnkiem i ziołami", "Grüne Oliven mit Knoblauch und Kräutern"),
        new("Sun-Dried Tomatoes", "Pomidory suszone", "Getrocknete Tomaten", true),
        new("In olive oil with basil", "W oliwie z bazylią", "In Olivenöl mit Basilikum"),
        new("Freshly squeezed, 0.5 l bottle", "Świeżo wyciskany, butelka 0,5 l", "Frisch gepresst, 0,5-l-Flasche"),
        new("Cloudy pressed apple, 0.5 l bottle", "Sok jabłkowy tłoczony, butelka 0,5 l", "Naturtrüber Apfelsaft, 0,5-l-Flasche"),
        new("Made this morning", "Zrobione dziś rano", "Heute Morgen zubereitet"),

        // DELI → Specials
        new("Picnic Box", "Zestaw piknikowy", "Picknick-Box", true),
        new("Gouda, a sourdough loaf and marinated olives", "Gouda, chleb na zakwasie i marynowane oliwki", "Gouda, ein Sauerteigbrot und marinierte Oliven"),

        // STALL → Burgers
        new("Double Beef Burger", "Podwójny burger wołowy", "Doppel-Rindsburger", true),
        new("Two patties, double cheddar, house sauce", "Dwa kotlety, podwójny cheddar, sos firmowy", "Zwei Patties, doppelt Cheddar, Haussauce"),
        new("Crispy Chicken Burger", "Burger z chrupiącym kurczakiem", "Crispy-Chicken-Burger", true),
        new("Buttermilk chicken, slaw, mayo", "Kurczak w maślance, surówka, majonez", "Buttermilch-Hähnchen, Krautsalat, Mayo"),

        // STALL → Pizza
        new("Margherita", "Margherita", "Margherita", true),
        new("Tomato, mozzarella, basil", "Pomidor, mozzarella, bazylia", "Tomate, Mozzarella, Basilikum"),
        new("Capricciosa", "Capricciosa", "Capricciosa", true),
        new("Ham, mushrooms, artichokes, olives", "Szynka, pieczarki, karczochy, oliwki", "Schinken, Champignons, Artischocken, Oliven"),
        new("Pepperoni", "Pepperoni", "Pepperoni", true),
        new("Double pepperoni and mozzarella", "Podwójne pepperoni i mozzarella", "Doppelt Pepperoni und Mozzarella"),
        new("Garden Pizza", "Pizza warzywna", "Gemüsepizza", true),
        new("Peppers, courgette, red onion, rocket", "Papryka, cukinia, czerwona cebula, rukola", "Paprika, Zucchini, rote Zwiebel, Rucola"),

        // STALL → Fried and shareable
        new("Coleslaw", "Surówka coleslaw", "Krautsalat", true),
        new("Crunchy cabbage and carrot slaw", "Chrupiąca surówka z kapusty i marchewki", "Knackiger Kraut-Karotten-Salat"),

        // STALL → Cold and hot
        new("Burger Menu", "Zestaw burgerowy z napojem", "Burger-Menü", true),
        new("Cheeseburger, fries and a drink — save 15%", "Cheeseburger, frytki i napój — taniej o 15%", "Cheeseburger, Pommes und ein Getränk — 15% sparen"),
        new("Family Deal", "Zestaw rodzinny", "Familien-Deal", true),
        new("Two pizzas, large fries and two drinks at a flat price", "Dwie pizze, duże frytki i dwa napoje w stałej cenie", "Zwei Pizzen, große Pommes und zwei Getränke zum Festpreis"),

        // WELCOME SNACK BAR → Breakfast
        new("Avocado Toast", "Tost z awokado", "Avocado-Toast", true),
        new("Sourdough, smashed avocado, poached egg, chilli", "Chleb na zakwasie, awokado, jajko w koszulce, chilli", "Sauerteigbrot, zerdrückte Avocado, pochiertes Ei, Chili"),
        new("Shakshuka", "Shakshuka", "Shakshuka", true),
        new("Eggs baked in spiced tomato with feta and bread", "Jajka zapiekane w pikantnych pomidorach z fetą i pieczywem", "In würziger Tomate gebackene Eier mit Feta und Brot"),
        new("Scrambled Eggs", "Jajecznica", "Rührei", true),
        new("Three eggs on toast with chives", "Trzy jajka na toście ze szczypiorkiem", "Drei Eier auf Toast mit Schnittlauch"),
        new("Buttermilk Pancakes", "Pancakes na maślance", "Buttermilch-Pancakes", true),
        new("Stack of three with maple syrup and berries", "Trzy sztuki z syropem klonowym i owocami", "Drei Stück mit Ahornsirup und Beeren"),
        new("Granola Bowl", "Miska z granolą", "Granola-Bowl", true),
        new("House granola, yoghurt and seasonal fruit", "Domowa granola, jogurt i sezonowe owoce", "Hausgemachtes Granola, Joghurt und saisonales Obst"),

        // WELCOME SNACK BAR → Lunch
        new("Classic tomato cream soup with bread", "Klasyczny krem pomidorowy z pieczywem", "Klassische Tomatencremesuppe mit Brot"),
        new("Quiche of the Day", "Quiche dnia", "Quiche des Tages", true),
        new("Butter pastry, side salad included", "Ciasto maślane, sałatka w zestawie", "Butterteig, Beilagensalat inklusive"),

        // WELCOME SNACK BAR → Cakes
        new("Carrot Cake", "Ciasto marchewkowe", "Karottenkuchen", true),
        new("Walnuts and cream cheese frosting", "Orzechy włoskie i krem serkowy", "Walnüsse und Frischkäsecreme"),
        new("Apple Strudel", "Strudel jabłkowy", "Apfelstrudel", true),
        new("Served warm with vanilla cream", "Podawany na ciepło z kremem waniliowym", "Warm serviert mit Vanillesauce"),

        // WELCOME SNACK BAR → Drinks
        new("Brunch Set", "Zestaw brunchowy", "Brunch-Set", true),
        new("Avocado toast, a cappuccino and a fresh orange juice", "Tost z awokado, cappuccino i świeży sok pomarańczowy", "Avocado-Toast, ein Cappuccino und ein frischer Orangensaft"),

        // DINNER HALL → Bread
        new("Wholegrain Loaf", "Chleb pełnoziarnisty", "Vollkornbrot", true),
        new("Stoneground flour, seeds on top", "Mąka z żaren, ziarna na wierzchu", "Steingemahlenes Mehl, Körner obenauf"),
        new("Baguette", "Bagietka", "Baguette", true),
        new("Crisp crust, baked twice a day", "Chrupiąca skórka, pieczona dwa razy dziennie", "Knusprige Kruste, zweimal täglich gebacken"),
        new("Ciabatta", "Ciabatta", "Ciabatta", true),
        new("Olive oil dough, open crumb", "Ciasto na oliwie, luźny miąższ", "Olivenölteig, offene Krume"),

        // DINNER HALL → Pastry
        new("Kaiser Roll", "Kajzerka", "Kaisersemmel", true),
        new("Morning roll, sold by the piece", "Poranna bułka, sprzedawana na sztuki", "Frühstücksbrötchen, Verkauf pro Stück"),
        new("Pain au Chocolat", "Pain au chocolat", "Pain au Chocolat", true),
        new("Two batons of dark chocolate", "Dwie sztabki gorzkiej czekolady", "Zwei Stangen Zartbitterschokolade"),
        new("Cheese Roll", "Bułka z serem", "Käsegebäck", true),
        new("Puff pastry with mature cheddar", "Ciasto francuskie z dojrzałym cheddarem", "Blätterteig mit gereiftem Cheddar"),
        new("Spinach Pie", "Placek ze szpinakiem", "Spinattasche", true),
        new("Filo, spinach and feta", "Ciasto filo, szpinak i feta", "Filoteig, Spinat und Feta"),
        new("Poppy Seed Cake", "Makowiec", "Mohnkuchen", true),
        new("Traditional makowiec, thick filling", "Tradycyjny makowiec z grubą warstwą masy", "Traditioneller Mohnkuchen mit dicker Füllung"),

        // DINNER HALL → Drinks
        new("Morning Set", "Zestaw poranny", "Morgen-Set", true),
        new("A croissant and a cappuccino", "Croissant i cappuccino", "Ein Croissant und ein Cappuccino"),

        // AIRPORT LOUNGE → Kitchen
        new("San Marzano tomato, fior di latte, basil", "Pomidory San Marzano, fior di latte, bazylia", "San-Marzano-Tomate, Fior di Latte, Basilikum"),
        new("Marinara", "Marinara", "Marinara", true),
        new("Tomato, garlic, oregano, olive oil — no cheese", "Pomidor, czosnek, oregano, oliwa — bez sera", "Tomate, Knoblauch, Oregano, Olivenöl — ohne Käse"),
        new("Diavola", "Diavola", "Diavola", true),
        new("Spicy salami, chilli, mozzarella", "Pikantne salami, chilli, mozzarella", "Scharfe Salami, Chili, Mozzarella"),
        new("Quattro Formaggi", "Quattro Formaggi", "Quattro Formaggi", true),
        new("Mozzarella, gorgonzola, pecorino, taleggio", "Mozzarella, gorgonzola, pecorino, taleggio", "Mozzarella, Gorgonzola, Pecorino, Taleggio"),
        new("Prosciutto e Rucola", "Prosciutto e Rucola", "Prosciutto e Rucola", true),
        new("Parma ham, rocket, shaved grana", "Szynka parmeńska, rukola, płatki grana", "Parmaschinken, Rucola, Grana-Hobel"),
        new("Ortolana", "Ortolana", "Ortolana", true),
        new("Courgette, peppers, aubergine, red onion", "Cukinia, papryka, bakłażan, czerwona cebula", "Zucchini, Paprika, Aubergine, rote Zwiebel"),
        new("Bruschetta", "Bruschetta", "Bruschetta", true),
        new("Grilled bread, tomato, garlic, basil", "Grillowane pieczywo, pomidor, czosnek, bazylia", "Geröstetes Brot, Tomate, Knoblauch, Basilikum"),
        new("Garlic Bread", "Chlebek czosnkowy", "Knoblauchbrot", true),
        new("Oven bread with garlic butter and herbs", "Pieczywo z pieca z masłem czosnkowym i ziołami", "Ofenbrot mit Knoblauchbutter und Kräutern"),
        new("Caprese", "Caprese", "Caprese", true),
        new("Buffalo mozzarella, tomato, basil, olive oil", "Mozzarella bawola, pomidor, bazylia, oliwa", "Büffelmozzarella, Tomate, Basilikum, Olivenöl"),
        new("Spaghetti Carbonara", "Spaghetti carbonara", "Spaghetti Carbonara", true),
        new("Guanciale, pecorino, egg yolk, black pepper", "Guanciale, pecorino, żółtko, czarny pieprz", "Guanciale, Pecorino, Eigelb, schwarzer Pfeffer"),
        new("Penne Arrabbiata", "Penne arrabbiata", "Penne Arrabbiata", true),
        new("Tomato, garlic and chilli", "Pomidor, czosnek i chilli", "Tomate, Knoblauch und Chili"),
        new("Lasagne al Forno", "Lasagne al forno", "Lasagne al Forno", true),
        new("Beef ragu, béchamel, baked in the oven", "Ragù wołowe, beszamel, zapiekane w piecu", "Rinderragout, Béchamel, im Ofen gebacken"),
        new("Tiramisu", "Tiramisu", "Tiramisu", true),
        new("Mascarpone, espresso, savoiardi, cocoa", "Mascarpone, espresso, biszkopty, kakao", "Mascarpone, Espresso, Löffelbiskuits, Kakao"),
        new("Panna Cotta", "Panna cotta", "Panna Cotta", true),
        new("Vanilla cream with forest fruit", "Krem waniliowy z owocami leśnymi", "Vanillecreme mit Waldfrüchten"),
        new("Sparkling Water", "Woda gazowana", "Sprudelwasser", true),
        new("Italian sparkling mineral water", "Włoska gazowana woda mineralna", "Italienisches Mineralwasser mit Kohlensäure"),
        new("Double shot, Italian roast", "Podwójna porcja, palenie włoskie", "Doppelter Shot, italienische Röstung"),
        new("Montepulciano d'Abruzzo by the glass", "Montepulciano d'Abruzzo na kieliszki", "Montepulciano d'Abruzzo glasweise"),
        new("Pinot Grigio by the glass", "Pinot Grigio na kieliszki", "Pinot Grigio glasweise"),
        new("Pizza Menu", "Zestaw z pizzą", "Pizza-Menü", true),
        new("Margherita and a fresh lemonade — save 10%", "Margherita i świeża lemoniada — taniej o 10%", "Margherita und eine frische Limonade — 10% sparen"),

        // AIRPORT LOUNGE → Beer
        new("Draft Lager", "Lager z kranu", "Lager vom Fass", true),
        new("House lager, cold and clean", "Lager domu, zimny i czysty", "Hauslager, kalt und klar"),
        new("IPA", "IPA", "IPA", true),
        new("Hoppy pale ale from the local brewery", "Chmielowe pale ale z lokalnego browaru", "Hopfiges Pale Ale aus der lokalen Brauerei"),
        new("Irish Stout", "Irlandzki stout", "Irish Stout", true),
        new("Dry stout, poured in two stages", "Wytrawny stout, nalewany na dwa razy", "Trockenes Stout, in zwei Schritten gezapft"),
        new("Apple Cider", "Cydr jabłkowy", "Apfelcider", true),
        new("Dry cider over ice", "Wytrawny cydr z lodem", "Trockener Cider auf Eis"),

        // CLUB BAR → Cocktails
        new("Negroni", "Negroni", "Negroni", true),
        new("Gin, campari, sweet vermouth", "Gin, campari, słodki wermut", "Gin, Campari, süßer Wermut"),
        new("Whiskey Sour", "Whiskey Sour", "Whiskey Sour", true),
        new("Bourbon, lemon, sugar, egg white", "Bourbon, cytryna, cukier, białko", "Bourbon, Zitrone, Zucker, Eiweiß"),
        new("Gin & Tonic", "Gin z tonikiem", "Gin Tonic", true),
        new("Dry gin, tonic, cucumber", "Wytrawny gin, tonik, ogórek", "Dry Gin, Tonic, Gurke"),

        // CLUB BAR → Wine & Spirits
        new("Smooth house red", "Łagodne czerwone domu", "Weicher roter Hauswein"),
        new("Crisp house white", "Wytrawne białe domu", "Frischer weißer Hauswein"),
        new("Single Malt", "Single Malt", "Single Malt", true),
        new("12-year single malt, neat or on ice", "12-letni single malt, czysty lub z lodem", "12 Jahre alter Single Malt, pur oder auf Eis"),

        // CLUB BAR → Bar Snacks
        new("Loaded Nachos", "Nachos z dodatkami", "Belegte Nachos", true),
        new("Melted cheese, jalapeños, sour cream", "Roztopiony ser, jalapeños, śmietana", "Geschmolzener Käse, Jalapeños, Sauerrahm"),
        new("Buffalo Wings", "Skrzydełka Buffalo", "Buffalo Wings", true),
        new("Six wings, blue cheese dip", "Sześć skrzydełek, dip z sera pleśniowego", "Sechs Wings, Blauschimmel-Dip"),
        new("Skin-on fries with aioli", "Frytki ze skórką z aioli", "Pommes mit Schale und Aioli"),
        new("Beer-battered, eight to a basket", "W cieście piwnym, osiem w koszyku", "Im Bierteig, acht pro Korb"),
        new("Soft Pretzel", "Precel", "Laugenbrezel", true),
        new("Warm, salted, with mustard", "Ciepły, solony, z musztardą", "Warm, gesalzen, mit Senf"),
        new("Cola", "Cola", "Cola", true),
        new("Chilled, 0.33 l", "Schłodzona, 0,33 l", "Gekühlt, 0,33 l"),
        new("Match Night Platter", "Talerz meczowy", "Spieltag-Platte", true),
        new("Two lagers, nachos and a basket of wings", "Dwa lagery, nachos i koszyk skrzydełek", "Zwei Lager, Nachos und ein Korb Wings"),

        // NOODLE TRUCK → Bowls
        new("Poke Bowl", "Poke bowl", "Poke Bowl", true),
        new("Salmon, rice, edamame, avocado", "Łosoś, ryż, edamame, awokado", "Lachs, Reis, Edamame, Avocado"),
        new("Ramen Bowl", "Ramen", "Ramen Bowl", true),
        new("Pork broth, noodles, soft egg", "Bulion wieprzowy, makaron, jajko na miękko", "Schweinebrühe, Nudeln, weiches Ei"),
        new("Falafel Bowl", "Miska z falafelem", "Falafel-Bowl", true),
        new("Falafel, hummus, pickles, flatbread", "Falafel, hummus, pikle, placek", "Falafel, Hummus, Pickles, Fladenbrot"),
        new("Yoghurt, granola, seasonal fruit", "Jogurt, granola, sezonowe owoce", "Joghurt, Granola, saisonales Obst"),

        // NOODLE TRUCK → Buns & Wraps
        new("Bao Bun", "Bułka bao", "Bao Bun", true),
        new("Steamed bun, pulled pork, pickled carrot", "Bułka na parze, pulled pork, marynowana marchewka", "Dampfbrötchen, Pulled Pork, eingelegte Karotte"),
        new("Bánh Mì", "Bánh mì", "Bánh Mì", true),
        new("Baguette, pâté, coriander, chilli", "Bagietka, pasztet, kolendra, chilli", "Baguette, Pastete, Koriander, Chili"),
        new("Grilled chicken, slaw, garlic sauce", "Grillowany kurczak, surówka, sos czosnkowy", "Gegrilltes Hähnchen, Krautsalat, Knoblauchsauce"),
        new("Twelve-hour pork, BBQ, crispy onion", "Wieprzowina pieczona 12 godzin, BBQ, chrupiąca cebulka", "Zwölf Stunden gegartes Schweinefleisch, BBQ, Röstzwiebeln"),
        new("Cheese sauce, spring onion, chilli", "Sos serowy, dymka, chilli", "Käsesauce, Frühlingszwiebel, Chili"),

        // BAKERY COUNTER → Speciality
        new("Single origin, roasted this week", "Single origin, palona w tym tygodniu", "Single Origin, diese Woche geröstet"),
        new("Double ristretto, steamed milk", "Podwójne ristretto, spienione mleko", "Doppelter Ristretto, aufgeschäumte Milch"),
        new("Espresso with steamed milk", "Espresso ze spienionym mlekiem", "Espresso mit aufgeschäumter Milch"),
        new("Cold Brew", "Cold brew", "Cold Brew", true),
        new("Steeped 18 hours, served black", "Parzona 18 godzin, podawana czarna", "18 Stunden gezogen, schwarz serviert"),
        new("Espresso, milk, ice", "Espresso, mleko, lód", "Espresso, Milch, Eis"),

        // BAKERY COUNTER → Sweets
        new("Baked vanilla cheesecake", "Pieczony sernik waniliowy", "Gebackener Vanille-Käsekuchen"),
        new("Walnut sponge, cream-cheese frosting", "Biszkopt orzechowy, krem serkowy", "Walnussbiskuit, Frischkäsecreme"),
        new("Cookie", "Ciastko", "Cookie", true),
        new("Brown-butter chocolate chip", "Z masłem klarowanym i czekoladą", "Braune Butter mit Schokostückchen"),
        new("Lunch Deal", "Zestaw lunchowy", "Lunch-Deal", true),
        new("Any bowl with a flat white and a cookie — save 15%", "Dowolna miska z flat white i ciastkiem — taniej o 15%", "Eine Bowl nach Wahl mit Flat White und Cookie — 15% sparen"),
        new("Double shot, house blend", "Podwójna porcja, mieszanka firmowa", "Doppelter Shot, Hausmischung"),
        new("Espresso, steamed milk, thick foam", "Espresso, spienione mleko, gęsta pianka", "Espresso, aufgeschäumte Milch, dichter Schaum"),
        new("Double ristretto, thin microfoam", "Podwójne ristretto, cienka mikropianka", "Doppelter Ristretto, feiner Mikroschaum"),
        new("Long milk, one shot", "Dużo mleka, jedna porcja espresso", "Viel Milch, ein Shot"),
        new("Espresso, chocolate, steamed milk", "Espresso, czekolada, spienione mleko", "Espresso, Schokolade, aufgeschäumte Milch"),
        new("Batch brew, black", "Kawa przelewowa, czarna", "Batch Brew, schwarz"),
        new("Iced Latte", "Latte mrożone", "Iced Latte", true),
        new("Espresso, cold milk, ice", "Espresso, zimne mleko, lód", "Espresso, kalte Milch, Eis"),
        new("Matcha Latte", "Matcha Latte", "Matcha Latte", true),
        new("Ceremonial matcha, hot or iced", "Matcha ceremonialna, na ciepło lub z lodem", "Ceremonial Matcha, heiß oder kalt"),
        new("Spiced chai with steamed milk", "Korzenne chai ze spienionym mlekiem", "Gewürz-Chai mit aufgeschäumter Milch"),
        new("Mint, lemongrass or rooibos", "Mięta, trawa cytrynowa lub rooibos", "Minze, Zitronengras oder Rooibos"),
        new("Hot Chocolate", "Gorąca czekolada", "Heiße Schokolade", true),
        new("Dark chocolate, steamed milk", "Gorzka czekolada, spienione mleko", "Zartbitterschokolade, aufgeschäumte Milch"),

        // BAKERY COUNTER → Savoury
        new("All-butter, baked this morning", "Na maśle, pieczony dziś rano", "Mit reiner Butter, heute Morgen gebacken"),
        new("Cardamom sugar, soft centre", "Cukier kardamonowy, miękki środek", "Kardamomzucker, weicher Kern"),
        new("Blueberry Muffin", "Muffin z borówkami", "Blaubeermuffin", true),
        new("Baked on site", "Pieczony na miejscu", "Vor Ort gebacken"),

        // BAKERY COUNTER → Specials
        new("Toasted, with butter", "Opiekany, z masłem", "Getoastet, mit Butter"),
        new("Any coffee with a croissant — save 10%", "Dowolna kawa z croissantem — taniej o 10%", "Ein Kaffee nach Wahl mit Croissant — 10% sparen"),

        // Size levels
        new("250 g", "250 g", "250 g", true),
        new("300 g", "300 g", "300 g", true),
        new("400 g", "400 g", "400 g", true),
        new("Single", "Pojedyncze", "Einfach", true),
        new("Double", "Podwójne", "Doppelt", true),
        new("Small", "Mała", "Klein", true),
        new("Large", "Duża", "Groß", true),
        new("300 ml", "300 ml", "300 ml", true),
        new("500 ml", "500 ml", "500 ml", true),
        new("Glass", "Kieliszek", "Glas", true),
        new("Bottle", "Butelka", "Flasche", true),
        // Regular option per modifier group
        new("Regular", "Standardowa", "Normal", true),

        // Modifier option textures (weight and cut)
        new("100 g", "100 g", "100 g", true),
        new("Whole", "W całości", "Ganz", true),
        new("Half", "Połówka", "Halb", true),
        new("32 cm", "32 cm", "32 cm", true),
        new("45 cm", "45 cm", "45 cm", true),
        new("Slice", "Kawałek", "Stück", true),

        // Beverage cup sizes
        new("400 ml", "400 ml", "400 ml", true),
        new("6 pcs", "6 szt.", "6 Stk.", true),
        new("12 pcs", "12 szt.", "12 Stk.", true),
        new("1 pc", "1 szt.", "1 Stk.", true),
        new("3 pcs", "3 szt.", "3 Stk.", true),
        new("Iced", "Mrożona", "Eisgekühlt", true),

        // Modifier group titles
        new("Doneness", "Stopień wysmażenia", "Garstufe", false),
        new("Bun", "Bułka", "Brötchen", false),
        new("Toppings", "Dodatki na wierzch", "Toppings", false),
        new("Sauce", "Sos", "Sauce", false),
        new("Salad", "Sałatka", "Salat", false),
        new("Milk", "Mleko", "Milch", false),
        new("Syrup", "Syrop", "Sirup", true),
        new("Cut", "Krojenie", "Schnitt", false),
        new("Pizza Extras", "Dodatki do pizzy", "Pizza-Extras", false),
        new("Egg Style", "Rodzaj jajka", "Eier-Zubereitung", false),
        new("Add to it", "Dodaj do tego", "Dazu nehmen", false),
        new("Sliced", "Krojone", "Aufgeschnitten", true),
        new("Dough", "Ciasto", "Teig", false),
        new("Serve", "Podanie", "Servieren", false),
        new("Add to bowl", "Dodaj do miski", "Zur Bowl dazu", false),
        new("Cup", "Kubek", "Becher", false),

        // Modifier option labels
        new("Rare", "Krwisty", "Blutig", true),
        new("Medium Rare", "Średnio krwisty", "Medium rare", true),
        new("Medium", "Średnio wysmażony", "Medium", true),
        new("Well Done", "Dobrze wysmażony", "Durchgebraten", true),
        new("Regular Bun", "Bułka klasyczna", "Klassisches Brötchen", true),
        new("Brioche Bun", "Bułka brioche", "Brioche-Brötchen", true),
        new("Gluten-Free Bun", "Bułka bezglutenowa", "Glutenfreies Brötchen", true),
        new("Lettuce", "Sałata", "Salatblatt", true),
        new("Tomato", "Pomidor", "Tomate", true),
        new("Pickles", "Ogórki kiszone", "Gewürzgurken", true),
        new("Onion", "Cebula", "Zwiebel", true),
        new("Jalapeños", "Jalapeños", "Jalapeños", true),
        new("Mixed", "Mieszane", "Gemischt", true),
        new("Garlic Sauce", "Sos czosnkowy", "Knoblauchsauce", true),
        new("Chilli Sauce", "Sos chilli", "Chilisauce", true),
        new("Yoghurt Sauce", "Sos jogurtowy", "Joghurtsauce", true),
        new("Whole Milk", "Mleko pełne", "Vollmilch", true),
        new("Skimmed Milk", "Mleko odtłuszczone", "Magermilch", true),
        new("Oat Milk", "Mleko owsiane", "Hafermilch", true),
        new("Almond Milk", "Mleko migdałowe", "Mandelmilch", true),
        new("Vanilla", "Wanilia", "Vanille", true),
        new("Caramel", "Karmel", "Karamell", true),
        new("Hazelnut", "Orzech laskowy", "Haselnuss", true),
        new("Ketchup", "Ketchup", "Ketchup", true),
        new("Mustard", "Musztarda", "Senf", true),
        new("BBQ Sauce", "Sos BBQ", "BBQ-Sauce", true),
        new("In a piece", "W kawałku", "Am Stück", true),
        new("Grated", "Tarte", "Gerieben", true),
        new("Extra Mozzarella", "Dodatkowa mozzarella", "Extra Mozzarella", true),
        new("Mushrooms", "Pieczarki", "Champignons", true),
        new("Rocket", "Rukola", "Rucola", true),
        new("Chilli Oil", "Oliwa chilli", "Chiliöl", true),
        new("Poached", "W koszulce", "Pochiert", true),
        new("Fried", "Sadzone", "Spiegelei", true),
        new("Scrambled", "Roztrzepane", "Rührei-Art", true),
        new("Smoked Salmon", "Łosoś wędzony", "Räucherlachs", true),
        new("Bacon", "Boczek", "Bacon", true),
        new("Avocado", "Awokado", "Avocado", true),
        new("Extra Egg", "Dodatkowe jajko", "Extra Ei", true),
        new("Classic", "Klasyczne", "Klassisch", true),
        new("Thin", "Cienkie", "Dünn", true),
        new("Wholemeal", "Pełnoziarniste", "Vollkorn", true),
        new("Gluten-free", "Bezglutenowe", "Glutenfrei", true),
        new("Parma Ham", "Szynka parmeńska", "Parmaschinken", true),
        new("Olives", "Oliwki", "Oliven", true),
        new("Chilli", "Chilli", "Chili", true),
        new("Neat", "Czysta", "Pur", true),
        new("On Ice", "Z lodem", "Auf Eis", true),
        new("With Water", "Z wodą", "Mit Wasser", true),
        new("Aioli", "Aioli", "Aioli", true),
        new("BBQ", "BBQ", "BBQ", true),
        new("Extra Hot", "Bardzo ostre", "Extra scharf", true),
        new("Soy Milk", "Mleko sojowe", "Sojamilch", true),
        new("Extra Protein", "Dodatkowe białko", "Extra Protein", true),
        new("Kimchi", "Kimchi", "Kimchi", true),
        new("Lactose-Free", "Bez laktozy", "Laktosefrei", true),
        new("Takeaway Cup", "Kubek na wynos", "Becher zum Mitnehmen", true),
        new("Own Cup", "Własny kubek", "Eigener Becher", true),
        new("Extra Cheese", "Dodatkowy ser", "Extra Käse", true),
        new("Double Patty", "Podwójny kotlet", "Doppeltes Patty", true),
        new("Extra Shot", "Dodatkowa porcja espresso", "Extra Shot", true),
        new("No Sugar", "Bez cukru", "Ohne Zucker", true),
        new("Side Salad", "Sałatka do dania", "Beilagensalat", true),

        // Charges raised on the whole order
        new("Coperto", "Coperto", "Coperto", true),
        new("Tips", "Napiwek", "Trinkgeld", true),
        new("Service", "Serwis", "Servicepauschale", true),

        // Item-level paid add-ons
        new("Extra Meat", "Dodatkowe mięso", "Extra Fleisch", true),
        new("No Onion", "Bez cebuli", "Ohne Zwiebel", true),
        new("Whipped Cream", "Bita śmietana", "Schlagsahne", true),
        new("Extra Bacon", "Dodatkowy boczek", "Extra Bacon", true),
        new("Gift Wrap", "Pakowanie na prezent", "Geschenkverpackung", true),
        new("Vacuum Pack", "Pakowanie próżniowe", "Vakuumverpackung", true),
        new("Cake Box", "Pudełko na ciasto", "Kuchenkarton", true),
        new("Extra Lime", "Dodatkowa limonka", "Extra Limette", true),
        new("Takeaway", "Na wynos", "Zum Mitnehmen", true),

        // Free item-level changes
        new("Decaf", "Bezkofeinowa", "Entkoffeiniert", true),
        new("Warm Up", "Podgrzanie", "Aufwärmen", true),

        // Checkout entry choices
        new("Delivery", "Dostawa", "Lieferung", true),
        new("City centre", "Centrum", "Innenstadt", false),
        new("Outer districts", "Dalsze dzielnice", "Äußere Bezirke", false),

        // Acknowledgements replayed as the whole-order note
        new("Orders are made fresh and are ready, or delivered, at the time shown when you order. Pay in cash or by card when you collect the order or to the courier. To cancel an order, call us before the kitchen starts it. This is demo text: replace it with your own terms of sale.", "Zamówienia przygotowujemy na bieżąco; są gotowe lub dostarczone w czasie podanym przy zamówieniu. Płatność gotówką lub kartą przy odbiorze albo u kuriera. Aby anulować zamówienie, zadzwoń do nas, zanim kuchnia zacznie je przygotowywać. To tekst demonstracyjny: zastąp go własnym regulaminem sprzedaży.", "Bestellungen werden frisch zubereitet und sind zur bei der Bestellung angezeigten Zeit fertig oder geliefert. Bezahlt wird bar oder mit Karte bei Abholung oder beim Kurier. Um eine Bestellung zu stornieren, rufen Sie uns an, bevor die Küche damit beginnt. Dies ist ein Demotext: Ersetzen Sie ihn durch Ihre eigenen Verkaufsbedingungen."),

        // Off-menu lines — declined with a typed reason
        new("Sold out for tonight", "Wyprzedane na dziś", "Für heute ausverkauft"),
        new("Kitchen at capacity", "Kuchnia jest przepełniona", "Küche ist ausgelastet"),
        new("No courier for that street tonight", "Brak kuriera na tę ulicę dziś wieczorem", "Heute kein Kurier für diese Straße"),
        new("Guest asked to cancel by phone", "Gość poprosił telefonicznie o anulowanie", "Gast hat telefonisch storniert"),
        new("Guest did not answer the phone", "Gość nie odbierał telefonu", "Gast ging nicht ans Telefon"),
        new("Nobody at the door", "Nikt nie otworzył drzwi", "Niemand an der Tür"),

        // Off-menu lines — free-text notes
        new("Please ring twice", "Proszę zadzwonić dwa razy", "Bitte zweimal klingeln"),
        new("No cutlery, thanks", "Bez sztućców, dziękuję", "Kein Besteck, danke"),
        new("Leave it at the reception", "Proszę zostawić w recepcji", "Bitte an der Rezeption abgeben"),
        new("Extra napkins, please", "Poproszę dodatkowe serwetki", "Bitte extra Servietten"),
        new("I'll wait in the car out front", "Poczekam w samochodzie przed lokalem", "Ich warte im Auto vor der Tür"),

        // Allergens and tax rates
        new("Gluten", "Gluten", "Gluten"),
        new("Crustaceans", "Skorupiaki", "Krebstiere"),
        new("Fish", "Ryby", "Fisch"),
        new("Peanuts", "Orzeszki ziemne", "Erdnüsse"),
        new("Soy", "Soja", "Soja"),
        new("Dairy", "Mleko i produkty mleczne", "Milch und Milchprodukte"),
        new("Tree Nuts", "Orzechy", "Schalenfrüchte"),
        new("Celery", "Seler", "Sellerie"),
        new("Sesame", "Sezam", "Sesam"),
        new("Sulphites", "Siarczyny", "Sulfite"),
        new("Lupin", "Łubin", "Lupinen"),
        new("Molluscs", "Mięczaki", "Weichtiere"),
        new("Tax A", "Podatek A", "Steuer A"),
        new("Standard rate", "Stawka podstawowa", "Regelsatz"),
        new("Tax B", "Podatek B", "Steuer B"),
        new("Reduced rate", "Stawka obniżona", "Ermäßigter Satz"),
        new("Tax C", "Podatek C", "Steuer C"),
        new("Low rate", "Stawka niska", "Niedriger Satz"),
        new("Tax D", "Podatek D", "Steuer D"),
        new("Zero rate", "Stawka zerowa", "Nullsatz"),

        // Units
        new("Gram", "Gram", "Gramm"),
        new("Milliliter", "Mililitr", "Milliliter"),
        new("Milligram", "Miligram", "Milligramm"),
        new("Kilogram", "Kilogram", "Kilogramm"),
        new("Ounce", "Uncja", "Unze"),
        new("Pound", "Funt", "Pfund"),
        new("Centiliter", "Centylitr", "Zentiliter"),
        new("Deciliter", "Decylitr", "Deziliter"),
        new("Liter", "Litr", "Liter"),
        new("Fluid Ounce", "Uncja płynu", "Flüssigunze"),
        new("Piece", "Sztuka", "Stück"),
        new("Portion", "Porcja", "Portion"),
        new("Serving", "Serwowanie", "Serviereinheit"),

        // Outlet halls
        new("Main Hall", "Sala główna", "Hauptsaal"),
        new("Terrace", "Taras", "Terrasse"),
        new("VIP", "VIP", "VIP"),

        // Fixture loyalty tier and contact kinds
        new("Regular Guest", "Stały gość", "Stammgast"),
        new("Allergy", "Alergia", "Allergie"),
        new("Corporate", "Firmowy", "Firmenkunde"),
        new("Home", "Dom", "Zuhause"),
        new("Office", "Biuro", "Büro"),
        new("mobile", "komórka", "Mobil"),
        new("work", "praca", "Arbeit"),

        // Suppliers
        new("Reservations", "Rezerwacje", "Reservierungen"),
        new("Dry goods and general provisions. Deliveries Mon/Thu.", "Produkty suche i zaopatrzenie ogólne. Dostawy pon./czw.", "Trockenware und allgemeine Lebensmittel. Lieferungen Mo/Do."),
        new("Vegetables and herbs. Picked to order, 48h notice.", "Warzywa i zioła. Zbierane na zamówienie, 48 h wyprzedzenia.", "Gemüse und Kräuter. Auf Bestellung geerntet, 48 Std. Vorlauf."),
        new("Fish and seafood. Next-day cold chain, short shelf life.", "Ryby i owoce morza. Chłodnia na następny dzień, krótki termin.", "Fisch und Meeresfrüchte. Kühlkette über Nacht, kurze Haltbarkeit."),
        new("Beef, pork and poultry. Vacuum-packed.", "Wołowina, wieprzowina i drób. Pakowane próżniowo.", "Rind, Schwein und Geflügel. Vakuumverpackt."),
        new("Beer, wine, spirits and juices.", "Piwo, wino, alkohole mocne i soki.", "Bier, Wein, Spirituosen und Säfte."),

        // Inventory items
        new("Beef Ribeye", "Antrykot wołowy", "Rinder-Rib-Eye"),
        new("Beef Mince", "Mięso mielone wołowe", "Rinderhackfleisch"),
        new("Pork Loin", "Schab wieprzowy", "Schweinelende"),
        new("Chicken Breast", "Pierś z kurczaka", "Hähnchenbrust"),
        new("Smoked Bacon", "Boczek wędzony", "Geräucherter Bacon"),
        new("Salmon Fillet", "Filet z łososia", "Lachsfilet"),
        new("Trout Fillet", "Filet z pstrąga", "Forellenfilet"),
        new("Cheddar Cheese", "Ser cheddar", "Cheddar-Käse"),
        new("Butter", "Masło", "Butter"),
        new("Heavy Cream", "Śmietana kremówka", "Schlagsahne 36%"),
        new("Parmesan", "Parmezan", "Parmesan"),
        new("Tomatoes", "Pomidory", "Tomaten"),
        new("Onions", "Cebula żółta", "Zwiebeln"),
        new("Potatoes", "Ziemniaki", "Kartoffeln"),
        new("Carrots", "Marchew", "Karotten"),
        new("Lemons", "Cytryny", "Zitronen"),
        new("Limes", "Limonki", "Limetten"),
        new("Wheat Flour", "Mąka pszenna", "Weizenmehl"),
        new("Sugar", "Cukier", "Zucker"),
        new("Coffee Beans", "Ziarna kawy", "Kaffeebohnen"),
        new("Olive Oil", "Oliwa z oliwek", "Olivenöl"),
        new("Lemon Juice", "Sok z cytryny", "Zitronensaft"),
        new("Burger Bun", "Bułka do burgera", "Burgerbrötchen"),
        new("Draft Beer (keg)", "Piwo beczkowe (keg)", "Fassbier (Keg)"),
        new("House Red (bulk)", "Wino czerwone domu (luzem)", "Hauswein rot (lose)"),
        new("House White (bulk)", "Wino białe domu (luzem)", "Hauswein weiß (lose)"),
        new("White Rum", "Rum biały", "Weißer Rum"),
        new("Tequila", "Tequila", "Tequila"),
        new("Heineken 0.33 (btl)", "Heineken 0,33 (but.)", "Heineken 0,33 (Fl.)"),
        new("Corona Extra 0.33 (btl)", "Corona Extra 0,33 (but.)", "Corona Extra 0,33 (Fl.)"),
        new("IPA (keg)", "IPA (keg)", "IPA (Keg)"),
        new("Irish Stout (keg)", "Stout irlandzki (keg)", "Irish Stout (Keg)"),
        new("Apple Cider (keg)", "Cydr jabłkowy (keg)", "Apfelcider (Keg)"),
        new("Prosecco", "Prosecco", "Prosecco"),
        new("Aperol", "Aperol", "Aperol"),
        new("Red Vermouth", "Wermut czerwony", "Roter Wermut"),
        new("London Dry Gin", "Gin London Dry", "London Dry Gin"),
        new("Single Malt Whisky", "Whisky single malt", "Single Malt Whisky"),
        new("Campari", "Campari", "Campari"),
        new("Tonic Water", "Tonik", "Tonic Water"),

        // Inventory adjustments
        new("Drink sent back by the guest", "Napój zwrócony przez gościa", "Getränk vom Gast zurückgegeben"),
        new("Wrong drink rung up", "Nabito niewłaściwy napój", "Falsches Getränk boniert"),

        // Inventory portion modifiers
        new("Saffron", "Szafran", "Safran"),
        new("Fresh Dill", "Koperek świeży", "Frischer Dill"),
        new("Black Pepper", "Pieprz czarny", "Schwarzer Pfeffer"),
        new("Tomato Ketchup (bulk)", "Ketchup pomidorowy (luzem)", "Tomatenketchup (lose)"),

        // Consumables
        new("Takeaway Box", "Pudełko na wynos", "Box zum Mitnehmen"),
        new("Paper Napkins", "Serwetki papierowe", "Papierservietten"),
        new("Dishwashing Liquid", "Płyn do mycia naczyń", "Spülmittel"),
        new("Surface Sanitiser", "Środek do dezynfekcji powierzchni", "Flächendesinfektion"),
        new("Nitrile Gloves", "Rękawice nitrylowe", "Nitrilhandschuhe"),
        new("Piping Bags", "Rękawy cukiernicze", "Spritzbeutel"),

        // Promotions
        new("VIP Loyalty Card", "Karta lojalnościowa VIP", "VIP-Treuekarte"),
        new("10% discount on all menu items for our most valued guests.", "10% rabatu na całe menu dla naszych najlepszych gości.", "10% Rabatt auf die gesamte Karte für unsere wichtigsten Gäste."),
        new("Food Lovers Club", "Klub Smakoszy", "Food Lovers Club"),
        new("15% discount on soups and main dishes.", "15% rabatu na zupy i dania główne.", "15% Rabatt auf Suppen und Hauptgerichte."),
        new("Bar Club Card", "Karta klubu barowego", "Bar-Club-Karte"),
        new("20% discount on all soft drinks and alcoholic beverages.", "20% rabatu na napoje bezalkoholowe i alkohole.", "20% Rabatt auf alle alkoholfreien und alkoholischen Getränke."),
        new("Welcome 10%", "Powitalne 10%", "Willkommen 10%"),
        new("10% off the whole order for first-time guests.", "10% na całe zamówienie dla nowych gości.", "10% auf die ganze Bestellung für neue Gäste."),
        new("5 off", "5 mniej", "5 Rabatt"),
        new("A flat 5 off any order.", "Stałe 5 mniej na dowolne zamówienie.", "Pauschal 5 Rabatt auf jede Bestellung."),
        new("Soup of the day", "Zupa dnia", "Tagessuppe"),
        new("20% off one soup per check.", "20% na jedną zupę na rachunek.", "20% auf eine Suppe pro Rechnung."),
        new("Mains 15%", "Dania główne 15%", "Hauptgerichte 15%"),
        new("15% off every main dish on the check.", "15% na każde danie główne na rachunku.", "15% auf jedes Hauptgericht auf der Rechnung."),
        new("Summer 20%", "Lato 20%", "Sommer 20%"),
        new("Last season's promotion.", "Promocja z poprzedniego sezonu.", "Aktion der letzten Saison."),
        new("Drinks 10%", "Napoje 10%", "Getränke 10%"),
        new("10% off soft drinks, starting next month.", "10% na napoje bezalkoholowe, od przyszłego miesiąca.", "10% auf alkoholfreie Getränke, ab nächstem Monat."),

        // Promotion BOGO
        new("Extra portion", "Dodatkowa porcja", "Extra Portion"),
        new("Dish", "Danie", "Gericht"),

        // Candle and cosmetics product lines
        new("Candles", "Świece", "Kerzen", true),
        new("Hand-poured soy wax", "Wosk sojowy lany ręcznie", "Handgegossenes Sojawachs"),
        new("Diffusers", "Dyfuzory", "Raumdüfte", true),
        new("Reed diffusers and room scents", "Dyfuzory z patyczkami i zapachy do wnętrz", "Duftstäbchen und Raumdüfte"),
        new("Body Care", "Pielęgnacja", "Körperpflege", true),
        new("Creams, soaps and bath", "Kremy, mydła i kąpiel", "Cremes, Seifen und Bad"),
        new("Gift Sets", "Zestawy prezentowe", "Geschenksets", true),
        new("Ready to give", "Gotowe na prezent", "Fertig zum Verschenken"),
        new("Wrapping and packing", "Pakowanie", "Verpacken"),
        new("Jar Candle", "Świeca w słoiku", "Kerze im Glas", true),
        new("Soy wax, cotton wick, 40-hour burn", "Wosk sojowy, bawełniany knot, 40 godzin palenia", "Sojawachs, Baumwolldocht, 40 Stunden Brenndauer"),
        new("Travel Candle", "Świeca podróżna", "Reisekerze", true),
        new("Tin candle, 20-hour burn", "Świeca w puszce, 20 godzin palenia", "Kerze in der Dose, 20 Stunden Brenndauer"),
        new("Three-Wick Candle", "Świeca z trzema knotami", "Drei-Docht-Kerze", true),
        new("Large bowl, 60-hour burn", "Duża misa, 60 godzin palenia", "Große Schale, 60 Stunden Brenndauer"),
        new("Tealights", "Podgrzewacze", "Teelichter", true),
        new("Scented, pack of 12", "Zapachowe, opakowanie 12 szt.", "Duftend, 12er-Packung"),
        new("Pillar Candle", "Świeca słupek", "Stumpenkerze", true),
        new("Unscented, 15 cm", "Bezzapachowa, 15 cm", "Unparfümiert, 15 cm"),
        new("Reed Diffuser", "Dyfuzor z patyczkami", "Duftstäbchen-Diffusor", true),
        new("Glass bottle with rattan reeds", "Szklana butelka z patyczkami z rattanu", "Glasflasche mit Rattanstäbchen"),
        new("Room Spray", "Spray do wnętrz", "Raumspray", true),
        new("Linen and cotton, 100 ml", "Len i bawełna, 100 ml", "Leinen und Baumwolle, 100 ml"),
        new("Refill Oil", "Olejek uzupełniający", "Nachfüllöl", true),
        new("For reed diffusers, 200 ml", "Do dyfuzorów z patyczkami, 200 ml", "Für Duftstäbchen-Diffusoren, 200 ml"),
        new("Wax Melts", "Wosk zapachowy", "Duftwachs", true),
        new("Six scented cubes for an oil burner", "Sześć kostek zapachowych do kominka", "Sechs Duftwürfel für die Duftlampe"),
        new("Hand Cream", "Krem do rąk", "Handcreme", true),
        new("Shea butter and almond oil", "Masło shea i olej migdałowy", "Sheabutter und Mandelöl"),
        new("Body Lotion", "Balsam do ciała", "Körperlotion", true),
        new("Light and fast-absorbing, 250 ml", "Lekki i szybko się wchłania, 250 ml", "Leicht und schnell einziehend, 250 ml"),
        new("Bath Bomb", "Kula do kąpieli", "Badekugel", true),
        new("Lavender and sea salt", "Lawenda i sól morska", "Lavendel und Meersalz"),
        new("Natural Soap", "Mydło naturalne", "Naturseife", true),
        new("Cold-process, olive oil", "Na zimno, z oliwą z oliwek", "Kaltgerührt, mit Olivenöl"),
        new("Lip Balm", "Balsam do ust", "Lippenbalsam", true),
        new("Beeswax and honey", "Wosk pszczeli i miód", "Bienenwachs und Honig"),
        new("Pamper Set", "Zestaw relaks", "Verwöhn-Set", true),
        new("Travel candle, bath bomb, soap and lip balm — save 15%", "Świeca podróżna, kula do kąpieli, mydło i balsam do ust — taniej o 15%", "Reisekerze, Badekugel, Seife und Lippenbalsam — 15% sparen"),
        new("Lavender", "Lawenda", "Lavendel", true),
        new("Sandalwood", "Drzewo sandałowe", "Sandelholz", true),
        new("Fig", "Figa", "Feige", true),
        new("100 ml", "100 ml", "100 ml", true),
        new("200 ml", "200 ml", "200 ml", true),
        new("30 ml", "30 ml", "30 ml", true),
        new("75 ml", "75 ml", "75 ml", true),
        new("Gift Box", "Pudełko prezentowe", "Geschenkbox", true),
        new("Greeting Card", "Kartka z życzeniami", "Grußkarte", true),
        new("Cosmetics", "Kosmetyki", "Kosmetik", true),
        new("Skincare, make-up and fragrance", "Pielęgnacja twarzy, makijaż i perfumy", "Hautpflege, Make-up und Düfte"),
        new("Face Cream", "Krem do twarzy", "Gesichtscreme", true),
        new("Hyaluronic acid, day and night", "Kwas hialuronowy, na dzień i na noc", "Hyaluronsäure, für Tag und Nacht"),
        new("Face Serum", "Serum do twarzy", "Gesichtsserum", true),
        new("Vitamin C, 30 ml dropper bottle", "Witamina C, butelka z pipetą 30 ml", "Vitamin C, 30-ml-Pipettenflasche"),
        new("Sheet Mask", "Maska w płachcie", "Tuchmaske", true),
        new("Hydrating, single use", "Nawilżająca, jednorazowa", "Feuchtigkeitsspendend, zum Einmalgebrauch"),
        new("Lipstick", "Pomadka", "Lippenstift", true),
        new("Satin finish, long-wearing", "Satynowe wykończenie, trwała", "Satin-Finish, langanhaltend"),
        new("Mascara", "Tusz do rzęs", "Wimperntusche", true),
        new("Volume, black", "Pogrubiający, czarny", "Volumen, schwarz"),
        new("Nail Polish", "Lakier do paznokci", "Nagellack", true),
        new("Quick-dry, 10 ml", "Szybkoschnący, 10 ml", "Schnelltrocknend, 10 ml"),
        new("Eau de Parfum", "Woda perfumowana", "Eau de Parfum", true),
        new("Floral and musk", "Kwiaty i piżmo", "Blumig mit Moschus"),
        new("Nude", "Nude", "Nude", true),
        new("Coral", "Koralowy", "Koralle", true),
        new("Ruby", "Rubinowy", "Rubin", true),
        new("50 ml", "50 ml", "50 ml", true),
        new("Home Fragrance", "Zapachy do domu", "Wohndüfte", false),
        new("Cosmetics & Body Care", "Kosmetyki i pielęgnacja", "Kosmetik und Körperpflege", false),
        new("Hand-poured candles and wax melts. Deliveries every two weeks.", "Świece lane ręcznie i wosk zapachowy. Dostawy co dwa tygodnie.", "Handgegossene Kerzen und Duftwachs. Lieferung alle zwei Wochen."),
        new("Reed diffusers and refill oils. Minimum order 500 zł.", "Dyfuzory z patyczkami i olejki uzupełniające. Minimalne zamówienie 500 zł.", "Duftstäbchen und Nachfüllöle. Mindestbestellwert 500 zł."),
        new("Handmade soaps, bath bombs and balms.", "Ręcznie robione mydła, kule do kąpieli i balsamy.", "Handgemachte Seifen, Badekugeln und Balsame."),
        new("Skincare, make-up and fragrance. Next-day delivery.", "Pielęgnacja, makijaż i perfumy. Dostawa następnego dnia.", "Hautpflege, Make-up und Düfte. Lieferung am nächsten Tag."),
        new("Gift wrap, boxes, bags and greeting cards.", "Papier prezentowy, pudełka, torby i kartki z życzeniami.", "Geschenkpapier, Boxen, Tüten und Grußkarten."),
        new("Jar Candle, Vanilla", "Świeca w słoiku, wanilia", "Kerze im Glas, Vanille"),
        new("Jar Candle, Lavender", "Świeca w słoiku, lawenda", "Kerze im Glas, Lavendel"),
        new("Jar Candle, Sandalwood", "Świeca w słoiku, drzewo sandałowe", "Kerze im Glas, Sandelholz"),
        new("Jar Candle, Fig", "Świeca w słoiku, figa", "Kerze im Glas, Feige"),
        new("Christmas Candle", "Świeca świąteczna", "Weihnachtskerze"),
        new("Reed Diffuser 100 ml", "Dyfuzor z patyczkami 100 ml", "Duftstäbchen-Diffusor 100 ml"),
        new("Reed Diffuser 200 ml", "Dyfuzor z patyczkami 200 ml", "Duftstäbchen-Diffusor 200 ml"),
        new("Hand Cream 30 ml", "Krem do rąk 30 ml", "Handcreme 30 ml"),
        new("Hand Cream 75 ml", "Krem do rąk 75 ml", "Handcreme 75 ml"),
        new("Lipstick, Nude", "Pomadka, nude", "Lippenstift, Nude"),
        new("Lipstick, Coral", "Pomadka, koralowa", "Lippenstift, Koralle"),
        new("Lipstick, Ruby", "Pomadka, rubinowa", "Lippenstift, Rubin"),
        new("Eau de Parfum 30 ml", "Woda perfumowana 30 ml", "Eau de Parfum 30 ml"),
        new("Eau de Parfum 50 ml", "Woda perfumowana 50 ml", "Eau de Parfum 50 ml"),
        new("Gift Wrap Sheet", "Arkusz papieru prezentowego", "Geschenkpapierbogen"),
        new("Paper Shopping Bag", "Papierowa torba na zakupy", "Papiertragetasche"),
        new("Glass Cleaner", "Płyn do szyb", "Glasreiniger"),
    };

    /// <summary>
    /// Forward index from each row's English text to its row, used by Localize. ToDictionary throws
    /// if two rows share the same En, and because this runs in the static initializer the failure
    /// appears as a type-initialization error on the first use of DemoText, so every En must be
    /// unique. Ordinal comparison makes the match exact and case-sensitive: "Espresso Based" and
    /// "Espresso based" are two separate keys, giving "Auf Espressobasis" and "Espressobasiert" in
    /// German. C# runs static initializers in textual order, so this line only sees a filled All
    /// because All is declared above it; moved higher, ToDictionary would receive a null source and
    /// throw.
    /// </summary>
    private static readonly Dictionary<string, Entry> ByEnglish = All.ToDictionary(e => e.En, StringComparer.Ordinal);

    /// <summary>
    /// Exposes the table itself, in declaration order and including rows with and without the Key
    /// flag. This is the same array the two dictionaries were built from, handed out through a
    /// read-only interface by reference conversion rather than copied, so every access returns the
    /// same instance. Callers that need a row's translations can read them here directly instead of
    /// going through Localize once per language.
    /// </summary>
    public static IReadOnlyList<Entry> Entries => All;

    /// <summary>
    /// Translates an English demo string into the requested language by exact lookup in ByEnglish.
    /// For example, Localize("Soup", DemoLanguage.Pl) finds the row and returns "Zupy", and with
    /// DemoLanguage.De it returns "Suppen". Text that is not an En value in the table comes back
    /// unchanged, including the same words in a different case or with extra spaces. Callers can
    /// therefore pass any string, including user input or already translated text, without getting
    /// an error. Every row takes part here, not only Key rows, so descriptions and notes translate
    /// too.
    /// </summary>
    public static string Localize(string text, DemoLanguage language)
    {
        // English output needs no lookup, because the table stores English as the source text and
        // the En column is what the caller already holds. Null and empty strings are returned as
        // they are. That also keeps a null away from TryGetValue, which throws
        // ArgumentNullException for a null key.
        if (language == DemoLanguage.En || string.IsNullOrEmpty(text)) return text;
        // A miss falls back to the input rather than failing. The keys are the English column
        // only, so passing a Polish or German string, such as "Zupy", also misses and is returned
        // unchanged rather than translated again. Localize is therefore harmless to call twice on
        // the same text, as long as no translation happens to equal some row's English.
        if (!ByEnglish.TryGetValue(text, out var e)) return text;
        // Picks the column for the requested language; DemoLanguage.En has already returned above.
        // Any value without an arm of its own reaches the default arm and gets the input text
        // back. Such a language therefore shows English rather than throwing.
        return language switch
        {
            DemoLanguage.Pl => e.Pl,
            DemoLanguage.De => e.De,
            _ => text,
        };
    }

    /// <summary>
    /// Reverse index from translated Key text to English, used by ToEnglish. Like ByEnglish, it is
    /// filled once during type initialization and must stay declared below All. BuildReverseMap
    /// iterates All, and foreach over a still-null array would throw NullReferenceException inside
    /// the type initializer.
    /// </summary>
    private static readonly Dictionary<string, string> ToEnglishMap = BuildReverseMap();

    // Only the Key rows are mapped back: their Pl and De translations return the English
    // identifier. When two rows share a translation, the first one wins.
    private static Dictionary<string, string> BuildReverseMap()
    {
        // Ordinal comparison makes ToEnglish an exact, case-sensitive match: "Zupy" maps to
        // "Soup", but "zupy" or "Zupy " with a trailing space does not. English values are never
        // added as keys here. ToEnglish returns English text unchanged through its fallback
        // instead.
        var map = new Dictionary<string, string>(StringComparer.Ordinal);
        // Walks the rows in declaration order, and that order decides which row wins when two Key
        // rows produce the same translated string. Reordering the table can therefore change what
        // ToEnglish returns for a shared translation, even though Localize would be unaffected.
        foreach (var e in All)
        {
            // Non-Key rows are left out entirely, so their translations never fold back. The Key
            // row "Main Dishes" and the plain row "Main courses" share the Polish "Dania główne".
            // Only the Key row is mapped, so ToEnglish("Dania główne") gives "Main Dishes". As a
            // result, Localize("Main courses", Pl) followed by ToEnglish yields "Main Dishes"
            // rather than the text it started from.
            if (!e.Key) continue;
            // TryAdd keeps the first mapping for a string and returns false on a later one instead
            // of throwing, as Add would, so collisions cannot break type initialization. Within a
            // row, Polish goes in before German. Across rows, the earlier row wins, whichever
            // column the clashing text came from.
            map.TryAdd(e.Pl, e.En);
            // When a row's German equals its Polish, as in the "Pizza" row where both are "Pizza",
            // this TryAdd finds the key already present and changes nothing. Translations
            // identical to their English, like "Pizza" or "Espresso", map to themselves, so
            // ToEnglish returns the same string either way.
            map.TryAdd(e.De, e.En);
        }
        // The map is built once and stored in ToEnglishMap, and nothing in the class adds to it
        // afterwards. Every ToEnglish call sees the same fixed set of keys.
        return map;
    }

    /// <summary>
    /// The canonical English of a Key row's translation, or the text itself when it is not one.
    /// </summary>
    public static string ToEnglish(string text)
    {
        // Null and empty input is returned as is. This also avoids passing a null key to
        // TryGetValue, which would throw ArgumentNullException.
        if (string.IsNullOrEmpty(text)) return text;
        // One map serves Polish and German alike, so no language needs to be passed:
        // ToEnglish("Suppen") and ToEnglish("Zupy") both give "Soup". Strings that are not Key
        // translations fall through unchanged, including English text, descriptions and notes. For
        // example, ToEnglish("Zupy i buliony") returns "Zupy i buliony", because the "Soups and
        // broths" row has no Key flag.
        return ToEnglishMap.TryGetValue(text, out var en) ? en : text;
    }
}
