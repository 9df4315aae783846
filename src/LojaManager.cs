#define UNITY_PURCHASING
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using System.Collections;
using System;

public class ProdutoIAP
{
	public string codigo = System.String.Empty;
	public string codGooglePlay = System.String.Empty;
	public string codAppStore = System.String.Empty;
	public string codWindowsStore = System.String.Empty;
	public int quantidade;
	public string custo;
	public string nome;
	public string descricao;
	public ProductType tipoDeProduto;
	public TipoItemInventario tipoNoInventario;

	public string GetCodigoLoja ()
	{
		String codigoLoja = codigo;
#if (UNITY_ANDROID)
		codigoLoja = this.codGooglePlay;
#elif (UNITY_IPHONE)
		codigoLoja = this.codAppStore;
#elif (UNITY_WSA_10_0 || WINDOWS_WSA || UNITY_W8P81 || UNITY_WP8)
		codigoLoja = this.codWindowsStore;
#endif
		return codigoLoja;
	}
}

// Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
public class LojaManager : MonoBehaviour, IStoreListener
{
	public UnityEngine.UI.CanvasScaler canvasScaler;
	public UnityEngine.UI.CanvasScaler menuCanvasScaler;

	public ExpositorLoja[] expositores;
	public Text mHUDmoedas;
	public Text moedasHUDLoja;
	public GameObject lojaUI;
	public GameObject grupoExpositores;
	public Text msgErro;
	public GameObject hud;
	public GameObject grupoRemoverAds;
	public Text lbRemoverAds;
	public Text descRemoverAds;
	public Text precoRemoverAds;
	public Text lbBtResgatarAds;
	public Button btResgatarAds;

	public delegate void FecharLoja ();
	public event FecharLoja AoFechar;

	private PlayerStatus playerStatus;
	public enum TipoLoja
	{
		MOEDAS,
		ADS
	}

	private ProdutoIAP[] produtos;

	private IStoreController controller;
	private IExtensionProvider extensions;
	private bool lojaPronta = false;
	private bool erroAoCarregar = false;
	private bool demorouParaCarregar = false;

	private Textos textos;
	private TipoLoja tipoLoja = TipoLoja.MOEDAS;
	private bool resgatandoCompras = false;

	void Awake ()
	{
		this.produtos = new ProdutoIAP[7];
		this.produtos [0] = new ProdutoIAP ();
		this.produtos [0].codigo = "Pacote_01_mds100";
		this.produtos [0].quantidade = 100;
		this.produtos [0].codGooglePlay = "blocky_gate.moedas100";
		this.produtos [0].codAppStore = "blocky_gate.moedas100";
		this.produtos [0].codWindowsStore = System.String.Empty;
		this.produtos [0].tipoDeProduto = ProductType.Consumable;
		this.produtos [0].tipoNoInventario = TipoItemInventario.MOEDAS;
		this.produtos [1] = new ProdutoIAP ();
		this.produtos [1].codigo = "Pacote_02_mds200";
		this.produtos [1].quantidade = 200;
		this.produtos [1].codGooglePlay = "blocky_gate.moedas200";
		this.produtos [1].codAppStore = "blocky_gate.moedas200";
		this.produtos [1].codWindowsStore = System.String.Empty;
		this.produtos [1].tipoDeProduto = ProductType.Consumable;
		this.produtos [1].tipoNoInventario = TipoItemInventario.MOEDAS;
		this.produtos [2] = new ProdutoIAP ();
		this.produtos [2].codigo = "Pacote_03_mds500";
		this.produtos [2].quantidade = 500;
		this.produtos [2].codGooglePlay = "blocky_gate.moedas500";
		this.produtos [2].codAppStore = "blocky_gate.moedas500";
		this.produtos [2].codWindowsStore = System.String.Empty;
		this.produtos [2].tipoDeProduto = ProductType.Consumable;
		this.produtos [2].tipoNoInventario = TipoItemInventario.MOEDAS;
		this.produtos [3] = new ProdutoIAP ();
		this.produtos [3].codigo = "Pacote_04_mds1000";
		this.produtos [3].quantidade = 1000;
		this.produtos [3].codGooglePlay = "blocky_gate.moedas1000";
		this.produtos [3].codAppStore = "blocky_gate.moedas1000";
		this.produtos [3].codWindowsStore = System.String.Empty;
		this.produtos [3].tipoDeProduto = ProductType.Consumable;
		this.produtos [3].tipoNoInventario = TipoItemInventario.MOEDAS;
		this.produtos [4] = new ProdutoIAP ();
		this.produtos [4].codigo = "Pacote_05_mds2000";
		this.produtos [4].quantidade = 2000;
		this.produtos [4].codGooglePlay = "blocky_gate.moedas2000";
		this.produtos [4].codAppStore = "blocky_gate.moedas2000";
		this.produtos [4].codWindowsStore = System.String.Empty;
		this.produtos [4].tipoDeProduto = ProductType.Consumable;
		this.produtos [4].tipoNoInventario = TipoItemInventario.MOEDAS;
		this.produtos [5] = new ProdutoIAP ();
		this.produtos [5].codigo = "Pacote_06_mds5000";
		this.produtos [5].quantidade = 5000;
		this.produtos [5].codGooglePlay = "blocky_gate.moedas5000";
		this.produtos [5].codAppStore = "blocky_gate.moedas5000";
		this.produtos [5].codWindowsStore = System.String.Empty;
		this.produtos [5].tipoDeProduto = ProductType.Consumable;
		this.produtos [5].tipoNoInventario = TipoItemInventario.MOEDAS;
		this.produtos [6] = new ProdutoIAP ();
		this.produtos [6].codigo = "Remover Ads";
		this.produtos [6].quantidade = 0;
		this.produtos [6].codGooglePlay = "blocky_gate.remover_ads";
		this.produtos [6].codAppStore = "blocky_gate.remove_ads";
		this.produtos [6].codWindowsStore = System.String.Empty;
		this.produtos [6].tipoDeProduto = ProductType.NonConsumable;
		this.produtos [6].tipoNoInventario = TipoItemInventario.INDEFINIDO;
	}

	void Start ()
	{
		playerStatus = PlayerStatus.GetInstance ();
		textos = Textos.GetInstance ();

		var builder = ConfigurationBuilder.Instance (StandardPurchasingModule.Instance ());
		foreach (ProdutoIAP produto in produtos) {
			builder.AddProduct (produto.codigo, produto.tipoDeProduto, new IDs () {
				{ produto.codGooglePlay, GooglePlay.Name },
				{ produto.codAppStore, AppleAppStore.Name },
				{ produto.codWindowsStore, WindowsStore.Name }
			});
		}
		UnityPurchasing.Initialize (this, builder);

		StartCoroutine (VerificarConexaoComALoja ());
	}

	void Update ()
	{
		if (resgatandoCompras) {
			return;
		}
		if (lojaUI.activeInHierarchy) {
			moedasHUDLoja.text = mHUDmoedas.text;
			if (Input.GetKeyDown (KeyCode.Escape)) {
				FechouLoja ();
			}
		}
	}

	#region metodos de UI
	public void RemoverAds ()
	{
		Comprar (this.produtos [6]);
	}

	public void ResgatarCompras ()
	{
		this.resgatandoCompras = true;
		this.grupoRemoverAds.SetActive (false);
		this.msgErro.text = textos.msg05;
		this.msgErro.gameObject.SetActive (true);
		IAppleExtensions ex = extensions.GetExtension<IAppleExtensions> ();
		ex.RestoreTransactions ((result) => {
			this.resgatandoCompras = false;
			if (this.msgErro.text.Equals (textos.msg05)) {
				this.msgErro.gameObject.SetActive (false);
				this.grupoRemoverAds.SetActive (true);
			}
		});
	}
	#endregion

	#region metodos IAP
	private void Comprar (ProdutoIAP produto)
	{
		UIAudioHelper.ClickBotao ();
		AnalyticsHelper.ClicouEmItemDaLoja (produto.codigo);
		controller.InitiatePurchase (produto.codigo);
	}

	private void EntregarProduto (string codigoProduto)
	{
		foreach (ProdutoIAP prod in this.produtos) {
			if (prod.codigo.Equals (codigoProduto)) {
				if (prod.codigo.Equals (this.produtos [6].codigo)) {
					AnunciosRemovidos ();
				} else {
					if (playerStatus != null) {
						playerStatus.AdicionarItemAoInventorio (prod.tipoNoInventario, prod.quantidade);
					}
				}
				break;
			}
		}
	}
	#endregion

	#region metodos da loja
	public void AbrirLoja (TipoLoja tipo)
	{
		if (this.canvasScaler && this.menuCanvasScaler) {
			this.canvasScaler.matchWidthOrHeight = this.menuCanvasScaler.matchWidthOrHeight;
		}

		this.tipoLoja = tipo;
		this.textos = Textos.GetInstance ();
		this.lojaUI.gameObject.SetActive (true);
		AtualizarUI ();
	}

	public void AtualizarUI ()
	{

		if (erroAoCarregar || demorouParaCarregar) {
			msgErro.text = textos.msg02;
		} else {
			msgErro.text = textos.msg01;
		}

		if (lojaPronta) {
			if (tipoLoja == TipoLoja.MOEDAS) {
				this.grupoRemoverAds.gameObject.SetActive (false);
				this.grupoExpositores.gameObject.SetActive (true);
				this.hud.gameObject.SetActive (true);
			} else if (tipoLoja == TipoLoja.ADS) {                
				this.btResgatarAds.gameObject.SetActive (false);
				this.grupoExpositores.gameObject.SetActive (false);
				this.hud.gameObject.SetActive (false);
				this.grupoRemoverAds.gameObject.SetActive (true);
			}
			msgErro.gameObject.SetActive (false);
		} else {
			this.hud.gameObject.SetActive (false);
			this.grupoRemoverAds.gameObject.SetActive (false);
			this.grupoExpositores.gameObject.SetActive (false);
			msgErro.gameObject.SetActive (true);
		}
		lbBtResgatarAds.text = textos.resgatar;
	}

	public void FechouLoja ()
	{
		if (this.resgatandoCompras) {
			return;
		}
		this.msgErro.gameObject.SetActive (false);
		this.lojaUI.gameObject.SetActive (false);
		AoFechar ();
	}
	#endregion

	#region metodos do IStoreListener

	public void OnInitialized (IStoreController controller, IExtensionProvider extensions)
	{
		// Purchasing has succeeded initializing. Collect our Purchasing references.

		// Overall Purchasing system, configured with products for this application.
		this.controller = controller;
		// Store specific subsystem, for accessing device-specific store features.
		this.extensions = extensions;

		foreach (Product produto in controller.products.all) {
			foreach (ProdutoIAP prodLojaLocal in this.produtos) {
				if (produto.definition.id.Equals (prodLojaLocal.codigo)) {
					prodLojaLocal.descricao = produto.metadata.localizedDescription;
					prodLojaLocal.custo = produto.metadata.localizedPriceString;
					prodLojaLocal.nome = produto.metadata.localizedTitle;
				}
			}
		}

		for (int i = 0; i < this.expositores.Length; i++) {
			ExpositorLoja exposLoja = this.expositores [i].GetInstance ();
			ProdutoIAP prod = this.produtos [i];
			exposLoja.textoNomeProduto.text = prod.nome;
			exposLoja.textoPrecoProduto.text = prod.custo;
			exposLoja.botaoComprar.onClick.AddListener (() => {
				Comprar (prod);
			});
		}

		this.lbRemoverAds.text = this.produtos [6].nome;
		this.descRemoverAds.text = this.produtos [6].descricao;
		this.precoRemoverAds.text = this.produtos [6].custo;

		this.lojaPronta = true;
		this.erroAoCarregar = false;
		this.demorouParaCarregar = false;
		AtualizarUI ();
	}

	public void OnInitializeFailed (InitializationFailureReason error)
	{
		// Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
		lojaPronta = false;
		erroAoCarregar = true;
		AtualizarUI ();
	}

	public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs e)
	{
		// A product has been purchased by this user.
		EntregarProduto (e.purchasedProduct.definition.id);

		// Return a flag indicating whether this product has completely been received, or if the application needs 
		// to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
		// saving purchased products to the cloud, and when that save is delayed. 
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed (Product i, PurchaseFailureReason p)
	{
	}
	#endregion

	IEnumerator VerificarConexaoComALoja ()
	{
		int tentativas = 0;
		bool falhou = false;
		while (!this.lojaPronta) {
			if (tentativas >= 15) {
				falhou = true;
				break;
			}
			yield return new WaitForSeconds (1f);
			tentativas++;
		}
		if (falhou) {
			this.demorouParaCarregar = true;
			AtualizarUI ();
		}
	}

	private void AnunciosRemovidos ()
	{
		InterstitialAdHelper.RemoverAds ();
		this.grupoRemoverAds.SetActive (false);
		this.msgErro.text = textos.msg06;
		this.msgErro.gameObject.SetActive (true);
	}
}
