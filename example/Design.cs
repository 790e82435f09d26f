using UnityEngine;

// Level 1, the design (Interfejs, InterfejsAnimacije, ModeManager, ShopKarticeManager, Jewelovanje).
// "Main Camera" sees the hand around the origin (AnimationSaka's views); "Interfejs kamera" sees the interface
// around x -167 (the code's popup, photo and keyboard places), so no interface ray reaches the hand.
// Interface depths: in-app holder and alert in front, then keyboard text 5.7, photo 8.7, sticker commands 20,
// popups 27, shop cards 35, shop mask 37, the rest 40. Touch areas are kept off the middle, where the hand shows.
public static class Design
{
	const float X = -167f;

	public static void Build()
	{
		float half = 5f * Screen.width / Screen.height;

		// Interfejs before "Farbanje" (its touch flags are set before Stikerovanje/Jewelovanje look)
		GameObject kamera = B.Go("Interfejs kamera", null, X, 0f, -10f);
		kamera.AddComponent<Camera>();
		Interfejs interfejs = kamera.AddComponent<Interfejs>();
		interfejs.tackaPuna = B.Sprite("tackaPuna");
		interfejs.tackaSuplja = B.Sprite("tackaSuplja");
		InterfejsAnimacije ia = kamera.AddComponent<InterfejsAnimacije>();

		GameObject main = B.Go("Main Camera", null, 0f, 0f, -10f);
		main.AddComponent<Camera>();
		main.AddComponent<AnimationSaka>();
		main.AddComponent<EnableCameraDepthInForward>();
		ia.mainCamera = main;

		GameObject farbanje = B.Go("Farbanje");
		farbanje.AddComponent<Farbanje>();
		farbanje.AddComponent<FarbanjeManager>();
		farbanje.AddComponent<Stikerovanje>();
		farbanje.AddComponent<StikerManager>();
		Jewelovanje jewelovanje = farbanje.AddComponent<Jewelovanje>();
		jewelovanje.kamera = main.GetComponent<Camera>();

		Hand();

		// left: coins, zoom commands, categories, previous (Interfejs puts it at the left edge + 0.68)
		GameObject left = B.Go("Interfejs LEFT", null, X - half + 0.68f, 0f, 40f);
		float lx = -174.6f - left.transform.position.x;
		B.Btn("Money", left, lx, 4.4f, 1f, 0.5f, "");
		GameObject hand = B.Btn("Hand", left, lx, 3.6f, 0.9f, 0.5f);
		B.Clip(hand, "Edit izlazi", B.ScaleY);
		hand.AddComponent<AnimHand>();
		B.Anim(B.Btn("Reset", hand, 1.1f, 0f, 0.9f, 0.5f, "RESET"));
		GameObject copy = B.Btn("Copy", left, lx, 2.8f, 0.9f, 0.5f, "COPY");
		B.Clip(copy, "Edit izlazi", B.ScaleY);
		copy.AddComponent<AnimCopy>();
		B.Anim(B.Btn("ResetAll", copy, 1.1f, 0f, 0.9f, 0.5f, "RESET ALL"));
		B.Anim(B.Btn("Undo", left, 555.65894f, -2.373047f, 0.9f, 0.5f, "UNDO", 0, 0.532259f));
		GameObject kategorije = B.Go("KATEGORIJE", left, lx, 0f, 0f, 11);
		string[] tekst = { "Tekst lakovi", "Tekst nakit", "Tekst cirkoni", "Tekst stikeri" };
		for (int i = 0; i < 4; i++)
		{
			B.Btn(tekst[i], kategorije, 0f, 1.8f - 0.6f * i, 1f, 0.5f, "", 11);
		}
		foreach (string clip in new[] { "Cirkon kategorija", "jewels kategorija", "Polisher kategorija", "Sticker kategorija" })
		{
			B.Ev(kategorije, clip, false, "EndEvent", null, clip);
		}
		kategorije.AddComponent<ModeManager>();
		ia.previous = B.Btn("Previous", left, lx, -4.4f, 1f, 0.5f);
		ia.previousMain = B.Btn("Previous", left, lx, -4.4f, 1f, 0.5f, "MAIN MENU");
		ia.previous.SetActive(false);
		ia.previousMain.SetActive(false);

		// right: palettes beside the "cirkon interfejs" places (Parser: local x -2.6 in "Interfejs RIGHT")
		GameObject right = B.Go("Interfejs RIGHT", null, X + half + 0.44f, 0f, 40f);
		ia.interfaceRight = right;
		B.Ev(right, "Interfejs desni se sklanja", false, "AnimacijaZavrsilaNaStart", kamera);
		B.Ev(right, "Interfejs desni se sklanja", true, "AnimacijaZavrsilaNaEnd", kamera);
		B.Ev(right, "Interfejs desni se sklanja", true, "ModPaletaZavrsilaAnimacijuChangeMod", kamera);
		float rx = -158.67f - right.transform.position.x;
		GameObject handRight = B.Btn("HandRight", right, rx, 3.6f, 0.9f, 0.5f);
		B.Clip(handRight, "Edit izlazi", B.ScaleY);
		handRight.AddComponent<AnimHand>();
		ia.handComand = hand;
		ia.copyComand = copy;
		ia.next = B.Btn("Next", right, rx, -4.4f, 1f, 0.5f);
		ia.nextMain = B.Btn("Next", right, rx, -4.4f, 1f, 0.5f, "FINISH");
		ia.nextMain.SetActive(false);

		GameObject cirkonInterfejs = B.Go("cirkon interfejs", right, -2.6f, 0f, -0.5f);
		B.Clip(cirkonInterfejs, "Cirkon interfejs izlazi", (g, t) =>
		{
			B.ScaleY(g.transform.Find("Change").gameObject, t);
			B.ScaleY(g.transform.Find("Place").gameObject, t);
		});
		ia.changeComand = B.Btn("Change", cirkonInterfejs, 0f, 0.28f, 0.9f, 0.5f, "CHANGE");
		B.Btn("Place", cirkonInterfejs, 0f, -0.28f, 0.9f, 0.5f, "PLACE");

		ia.cirkoniHolder = Paleta("Cirkoni holder", right, "Rhinestone_", -0.72f);
		ia.stickeHolder = Paleta("Stikeri holder", right, "StikerInterface_", -1.29f);
		ia.jewelHolder = Paleta("Jewel holder", right, "RingInterface_", -1.86f);
		GameObject paterni = B.Go("Paterni holder", right);
		B.Anim(paterni);
		ia.paterniHolder = paterni;
		foreach (string polica in new[] { "Polica za kupovinu nova_5", "drugaPolica za kupovinu nova_5" })
		{
			GameObject p = B.Btn(polica, paterni, -1.3f, polica[0] == 'P' ? 0.75f : -0.75f, 1f, 0.4f);
			B.Mesh("Quad", p);
			p.AddComponent<Patern>();
		}
		GameObject lak = B.Go("Lak holder", right, -3.7f, 3f);
		B.Anim(lak);
		ia.lakHolder = lak;
		GameObject bocica = B.Go("Bocica", lak);
		B.Mesh("ChinaGlazeLak", bocica, "Bocica0");
		B.Mesh("ChinaGlazeStaklo", bocica, "StakloBocica0");
		B.Mesh("poklopac", bocica, "Poklopac0");
		B.Btn("OPI", right, -2.6f, 3f, 0.9f, 0.5f);
		GameObject visi = B.Go("Cetkica visi", right, -1.6f, 3f);
		B.Anim(visi);
		ia.cetkicaVisiHolder = visi;

		// skin colour and nail shape cards (Interfejs puts the holders 2.94 left / 2.67 right of the screen)
		GameObject karticeLevo = B.Go("Interfejs kartice levo", null, X - half - 2.94f, 0f, 40f);
		GameObject karticeDesno = B.Go("Interfejs kartice desno", null, X + half + 2.67f, 0f, 40f);
		ia.bojaKoze = Kartica("Kartica boja koze", karticeLevo, kamera, true);
		for (int i = 1; i <= 6; i++)
		{
			B.Btn("BojaKoze_" + i, ia.bojaKoze, -173.4f + 0.8f * i - ia.bojaKoze.transform.position.x, 4.4f, 0.7f, 0.6f);
		}
		ia.oblikNoktaLevi = Kartica("Kartica oblik levo", karticeLevo, kamera, true);
		ia.oblikNoktaDesni = Kartica("Kartica oblik desno", karticeDesno, kamera, false);
		string[] oblici = { "Oval", "Square", "Round", "Stiletto" };
		for (int i = 0; i < 4; i++)
		{
			GameObject kartica = i < 2 ? ia.oblikNoktaLevi : ia.oblikNoktaDesni;
			B.Btn("NoktiShape_" + oblici[i], kartica, -167.4f + 0.8f * i - kartica.transform.position.x, 4.4f, 0.7f, 0.6f);
		}

		// brushes, copy buttons, poses: rows under the hand
		GameObject cetkice = B.Go("Cetkice holder", null, -169f, -3.4f, 40f);
		foreach (string clip in new[] { "izabrana tanka cetkica", "Izlazi srednja cetkica", "Izabrana velika cetkica", "izabrana za tackice", "izabran sprej" })
		{
			B.Anim(cetkice).SetClip(clip, 0.2f);
		}
		cetkice.AddComponent<AnimCetkiceOdlaze>();
		ia.cetkiceHolder = cetkice;
		string[] cetkica = { "Cetkice_1", "Cetkice_2", "Cetkice_4", "Cetkice_14", "Cetkice_3", "tackica 1", "tackica 2", "tackica 3" };
		for (int i = 0; i < cetkica.Length; i++)
		{
			B.Btn(cetkica[i], cetkice, -2.8f + 0.8f * i, 0f, 0.7f, 0.6f);
		}
		for (int i = 1; i <= 5; i++)
		{
			GameObject dugme = B.Btn("Copy dugme_" + i, null, -173.5f + 1.5f * i, -2.75f, 0.8f, 0.5f, null, 0, 40f);
			B.OnScreen(dugme, "CopyPaste in");
			dugme.AddComponent<LineRenderer>().enabled = false;
			dugme.AddComponent<CopyDugme>();
		}
		B.Btn("Copy paste", null, -164.5f, -2.75f, 1f, 0.5f, null, 0, 40f);

		GameObject poze = B.Go("Poze i pozadine", null, -170f, -4.4f, 40f);
		ia.pozePozadine = poze;
		B.OnScreen(poze, "Izlazi interfejs za background");
		B.Btn("POZE", poze, -2.3f, 0f, 0.9f, 0.5f, "POSES");
		B.Btn("POZADINE", poze, -1.3f, 0f, 0.9f, 0.5f, "BACKGROUNDS");
		GameObject pozeRed = B.Go("Poze", poze);
		GameObject pozadineRed = B.Go("Pozadine", poze);
		for (int i = 1; i <= 4; i++)
		{
			B.Btn("Poza" + i, pozeRed, -0.2f + 0.8f * i, 0f, 0.7f, 0.5f);
			B.Btn("pozadina" + i, pozadineRed, -0.2f + 0.8f * i, 0f, 0.7f, 0.5f);
		}
		pozadineRed.SetActive(false);
		poze.AddComponent<AnimPozePozadine>();

		GameObject photoMeni = B.Go("Photo meni", null, -160.3f, -4.4f, 40f);
		B.OnScreen(photoMeni, "Izlazi photo dugme");
		Dogadjaji(photoMeni, kamera, "Izlazi photo dugme");
		ia.photoMeni = photoMeni;
		B.Btn("PHOTO", photoMeni, 0f, 0f, 1f, 0.5f);
		GameObject blic = B.Go("Blic", null, X, 0f, 30f);
		B.Anim(blic);
		blic.AddComponent<Blic>();
		B.Spr(B.Go("WatherMark", null, X + 6f, -4f, 30f), "WatherMark", false);

		// photo panel, shown by Interfejs and its Animator, keyboard text
		GameObject panel = B.Go("PHOTO MODE SHARE", null, -166.6672f, 40f, 8.738018f);
		B.Box(panel, 10f, 6f);
		panel.AddComponent<MeshRenderer>().enabled = false;
		panel.AddComponent<Animator>();
		panel.AddComponent<PhotoPanelController>();
		B.Mesh("Slika", B.Go("Photo_0", panel, -2f, 0f, -0.1f), "Quad");
		for (int i = 1; i <= 3; i++)
		{
			B.Btn("share" + i, panel, 3.5f, 2f - i, 1.2f, 0.6f, "SHARE", 0, -0.5f);
		}
		GameObject textEditor = B.Go("TextEditor", null, -161.1551f, 33.38693f, 5.699476f);
		B.Box(textEditor, 6f, 1.2f);
		B.Txt(textEditor, "", "New Text", 0f, 0.2f);

		// popups and command holders (the code's own places)
		GameObject popup = B.Go("Popup reset", null, -167.2771f, 20.136738f, 27.22375f, 2);
		B.Box(popup, 6f, 3f);
		B.Anim(popup);
		B.Txt(popup, "", "PopUpText", 0.5f);
		B.Btn("ShapeChangeOK", popup, -1f, -0.8f, 1.2f, 0.5f, null, 0, -0.5f);
		B.Btn("ShapeChangeClose", popup, 1f, -0.8f, 1.2f, 0.5f, null, 0, -0.5f);

		GameObject stiker = B.Go("StikerComandHolder", null, -300f, -300f, 20f);
		string[] komande = { "StikerRotation", "StikerZoom", "StikerRemove", "StikerCopy" };
		for (int i = 0; i < 4; i++)
		{
			B.Btn(komande[i], stiker, i % 2 == 0 ? -0.5f : 0.5f, i < 2 ? 0.5f : -0.5f, 0.45f, 0.45f);
		}
		// hidden at screen (500, 500): its button then stands above the screen
		B.Btn("JewelRemove", B.Go("JewelEditComandHolder", null, -300f, -300f, 0f), -1f, 3.3f, 0.5f, 0.5f, null, 0, 1f);
		// finger buttons over the rings as the whole hand shows them
		GameObject prsti = B.Go("HolderJewelComand", null, -563.341f, 0.9492151f, 0f);
		for (int i = 0; i < 4; i++)
		{
			Vector3 prsten = prstenovi[i] + saka;
			B.Anim(B.Btn("Dugme da bira prst_" + i, prsti, prsten.x + X + 163.341f, prsten.y - 0.9492151f, 0.7f, 0.5f));
		}

		jewelovanje.maskaScroll = Shop(kamera);
		Templates();

		B.Go("Directional light").AddComponent<Animation>();
		GameObject bljesak = B.Go("Bljesak Gem kupovina");
		bljesak.AddComponent<ParticleSystem>();
		B.Go("Iskre", bljesak).AddComponent<ParticleSystem>();
		B.Anim(B.Go("Kreditna kartica", null, X + 7f, 4f, 30f));
		GameObject fb = B.Go("FacebookHolder", null, X, 0f, 30f);
		B.Anim(B.Go("Loading odvojen", fb));

		Scene.Shared(kamera, X, true);
	}

	// rings on fingers 2-5 just below the nails, in "Saka_0"'s space (the hand stands at (0, -2, 10))
	static readonly Vector3[] prstenovi = { new Vector3(-2.7f, 2.5f), new Vector3(0f, 3.1f), new Vector3(2.7f, 2.7f), new Vector3(5.4f, 1.7f) };
	static readonly Vector3 saka = new Vector3(0f, -2f, 10f);

	// the hand as the painting scripts place it, fingers 2.7 apart (zoomed on a nail, the next one is off screen):
	// nails on layer 9 (Nokat_1 the thumb), rings on layer 16
	static void Hand()
	{
		GameObject ruka = B.Go("Saka_0", null, saka.x, saka.y, saka.z);
		ruka.AddComponent<MeshRenderer>();
		ruka.AddComponent<Animator>();
		ruka.AddComponent<SakaBase>();
		B.Spr(B.Go("Pozadina", null, 0f, 0f, 20f), "pozadina0");
		Vector3[] nokti = { new Vector3(-5.4f, 0.5f), new Vector3(-2.7f, 3.6f), new Vector3(0f, 4.2f), new Vector3(2.7f, 3.8f), new Vector3(5.4f, 2.8f) };
		Jewel[] jewels = new Jewel[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject ring = B.Go("RingInstanca_" + i, ruka, prstenovi[i].x, prstenovi[i].y, -0.1f, 16);
			B.Box(ring, 0.7f, 0.35f);
			B.Ev(ring, "Gem se pojavljuje", false, "StartEvent");
			B.Mesh("RingWithStone", ring);
			B.Mesh("Rhinestone", ring);
			jewels[i] = ring.AddComponent<Jewel>();
		}
		for (int i = 1; i <= 5; i++)
		{
			GameObject nokat = B.Mesh("Nokat_" + i, ruka, "Oval", nokti[i - 1].x, nokti[i - 1].y);
			nokat.layer = 9;
			nokat.transform.localScale = new Vector3(0.8f, 1.1f, 1f);
			nokat.AddComponent<BoxCollider>();
			nokat.AddComponent<NokatBase>().jewel = i == 1 ? null : jewels[i - 2];
		}
	}

	// a palette holder ("Cirkoni izlaze") with its three slots at rows 1.5, 0, -1.5
	static GameObject Paleta(string name, GameObject right, string slot, float x)
	{
		GameObject holder = B.Go(name, right);
		B.Anim(holder);
		holder.AddComponent<AnimPaleteOdlaze>();
		for (int i = 0; i < 3; i++)
		{
			GameObject s = B.Go(slot + i, holder, x, 1.5f - 1.5f * i);
			B.Box(s, 0.45f, 0.45f);
			if (slot == "Rhinestone_")
			{
				B.Anim(s);
				B.Mesh("Rhinestone", s);
				s.AddComponent<Cirkon>();
			}
			else if (slot == "StikerInterface_")
			{
				s.AddComponent<MeshRenderer>();
				s.AddComponent<Stiker>();
			}
			else
			{
				B.Ev(s, "Gem se pojavljuje", false, "StartEvent");
				B.Mesh("RingWithStone", s);
				B.Mesh("Rhinestone", s);
				s.AddComponent<Jewel>();
			}
		}
		return holder;
	}

	// a card that comes out onto the screen ("Kartica nokti izlazi"); with events its start and end tell InterfejsAnimacije
	static GameObject Kartica(string name, GameObject holder, GameObject kamera, bool events)
	{
		GameObject kartica = B.Go(name, holder);
		B.OnScreen(kartica, "Kartica nokti izlazi");
		if (events)
		{
			Dogadjaji(kartica, kamera, "Kartica nokti izlazi");
		}
		return kartica;
	}

	static void Dogadjaji(GameObject go, GameObject kamera, string clip)
	{
		B.Ev(go, clip, false, "AnimacijaZavrsilaNaStart", kamera);
		B.Ev(go, clip, true, "AnimacijaZavrsilaNaEnd", kamera);
	}

	// "Ceo SHOP" comes down from y 0 to 10 ("SHOP izlazi"); its shelf stands 10 lower, so the cards show then.
	// Five rows of three cards; "SCROLL shopa" moves a row down with its time (rows at 0.2..0.6 in view).
	static GameObject Shop(GameObject kamera)
	{
		GameObject ceo = B.Go("Ceo SHOP", null, X, 0f, 0f);
		B.Clip(ceo, "SHOP izlazi", B.MoveY(0f, 10f));
		// the mask covers the screen behind the cards; its box's centre (a touch on it) is left of the cards
		GameObject maska = B.Btn("MaskaScroll", null, X, 0f, 32f, 10f, null, 0, 37f);
		maska.GetComponent<BoxCollider>().center = new Vector3(-7f, 0f, 0f);
		ceo.AddComponent<AnimCeoShop>().maskaScroll = maska;

		GameObject polica = B.Go("Polica za kupovinu pozadina", ceo, 0f, -10f, 35f);
		ShopKarticeManager manager = polica.AddComponent<ShopKarticeManager>();
		manager.kamera = kamera;
		for (int r = 0; r < 5; r++)
		{
			GameObject red = B.Go("Holder kupovina red_" + r, polica, 0f, 4.5f - 1.8f * r);
			B.Clip(red, "SCROLL shopa", B.MoveY(4.5f, -4.5f));
			for (int k = 1; k <= 3; k++)
			{
				GameObject predmet = B.Btn("Predmet za kupovinu" + k, red, -2.6f + 2.6f * (k - 1), 0f, 2.2f, 1.5f);
				GameObject buy = B.Go("BUY holder", predmet, 0f, -0.45f, -0.2f);
				B.Anim(buy);
				B.Txt(buy, "", "Cena");
				B.Txt(B.Go("BUY ?", buy, 0f, 0.3f), "BUY ?");
				B.Anim(B.Go("ItemHolder", predmet, 0f, 0f, -0.1f));
				predmet.AddComponent<ShopItemLak>();
				predmet.AddComponent<ShopItemPatern>();
				predmet.AddComponent<ShopItemCirkon>();
				predmet.AddComponent<ShopItemStiker>();
				predmet.AddComponent<ShopItemJewel>();
			}
			red.AddComponent<ShopKartica>();
		}
		return maska;
	}

	// what the shop, the palettes and the stickers copy or read, out of every camera's view (layer 2)
	static void Templates()
	{
		GameObject cirkon = B.Go("RhinestonesInstanca", null, 100f, 100f, 0f, 2);
		cirkon.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
		B.Box(cirkon, 1f, 1f);
		B.Mesh("Rhinestone", cirkon);
		cirkon.AddComponent<Cirkon>();
		GameObject stiker = B.Go("StikerInstanca", null, 102f, 100f, 0f, 2);
		stiker.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
		B.Box(stiker, 1f, 1f);
		stiker.AddComponent<MeshRenderer>();
		stiker.AddComponent<Stiker>();
		GameObject ring = B.Go("RingInstanca", null, 104f, 100f, 0f, 2);
		B.Mesh("RingWithStone", ring);
		B.Mesh("Rhinestone", ring);
		GameObject lak = B.Go("LAK za instancu", null, 106f, 100f, 0f, 2);
		B.Mesh("ChinaGlazeLak", lak);
		B.Mesh("ChinaGlazeStaklo", lak);
		B.Mesh("poklopac", lak);
		B.Mesh("Quad", B.Go("PaternInstanca", null, 108f, 100f, 0f, 2));
		B.Spr(B.Go("Predmet za kupovinu Cena", null, 110f, 100f), "Predmet za kupovinu Cena");
		B.Spr(B.Go("Predmet za kupovinu Kupljen", null, 112f, 100f), "Predmet za kupovinu Kupljen");

		GameObject rhinestones = B.Go("RhinestonesMesh", null, 120f, 100f);
		foreach (string mesh in new[] { "GemRound", "GemHeart", "GemStar" })
		{
			B.Mesh(mesh, rhinestones);
		}
		GameObject rings = B.Go("RingsMesh", null, 122f, 100f);
		foreach (string mesh in new[] { "RingMesh0", "RingMesh1", "RingMesh2" })
		{
			B.Mesh(mesh, rings);
		}
		GameObject lakMesh = B.Go("LakMesh", null, 124f, 100f);
		foreach (string mesh in new[] { "Bocica0", "Bocica1", "StakloBocica0", "StakloBocica1", "Poklopac0", "Poklopac1" })
		{
			B.Mesh(mesh, lakMesh);
		}
	}
}

// Unity's Animator controller of "PHOTO MODE SHARE": Flag 1 shows the panel, Flag 2 hides it (back above the screen).
public class PhotoPanelController : MonoBehaviour
{
	int flag;

	void Update()
	{
		int novi = GetComponent<Animator>().GetInteger("Flag");
		if (novi == flag)
		{
			return;
		}
		flag = novi;
		GetComponent<Renderer>().enabled = flag == 1;
		if (flag == 2)
		{
			transform.localPosition = new Vector3(-166.6672f, 40f, 8.738018f);
		}
	}
}
