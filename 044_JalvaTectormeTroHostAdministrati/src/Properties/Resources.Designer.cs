namespace JalvaTec.tormeTro.Host.Administration.Properties
{
    /// <summary>
    /// Strongly typed access to Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("JalvaTec.tormeTro.Host.Administration.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static global::System.Drawing.Bitmap Alert
        {
            get
            {
                object obj = ResourceManager.GetObject("Alert", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Clipboard1
        {
            get
            {
                object obj = ResourceManager.GetObject("Clipboard1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Error
        {
            get
            {
                object obj = ResourceManager.GetObject("Error", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Folder
        {
            get
            {
                object obj = ResourceManager.GetObject("Folder", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Information
        {
            get
            {
                object obj = ResourceManager.GetObject("Information", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Load
        {
            get
            {
                object obj = ResourceManager.GetObject("Load", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Ok
        {
            get
            {
                object obj = ResourceManager.GetObject("Ok", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Printer_Information1
        {
            get
            {
                object obj = ResourceManager.GetObject("Printer_Information1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Rolling_bk
        {
            get
            {
                object obj = ResourceManager.GetObject("Rolling_bk", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap SNMP
        {
            get
            {
                object obj = ResourceManager.GetObject("SNMP", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap ScanFlow
        {
            get
            {
                object obj = ResourceManager.GetObject("ScanFlow", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Security_Configuration
        {
            get
            {
                object obj = ResourceManager.GetObject("Security_Configuration", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Server_Configuration
        {
            get
            {
                object obj = ResourceManager.GetObject("Server_Configuration", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap WindowsAuthenticationIco
        {
            get
            {
                object obj = ResourceManager.GetObject("WindowsAuthenticationIco", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap _1362790175_clock
        {
            get
            {
                object obj = ResourceManager.GetObject("_1362790175_clock", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap _1372440859_Gnome_System_Software_Update_48
        {
            get
            {
                object obj = ResourceManager.GetObject("_1372440859_Gnome_System_Software_Update_48", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap _1386806182_data_transport
        {
            get
            {
                object obj = ResourceManager.GetObject("_1386806182_data_transport", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap _360aborted
        {
            get
            {
                object obj = ResourceManager.GetObject("_360aborted", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap _360error
        {
            get
            {
                object obj = ResourceManager.GetObject("_360error", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap _360pendent
        {
            get
            {
                object obj = ResourceManager.GetObject("_360pendent", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap _360storage
        {
            get
            {
                object obj = ResourceManager.GetObject("_360storage", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap _360success
        {
            get
            {
                object obj = ResourceManager.GetObject("_360success", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap _360syncing
        {
            get
            {
                object obj = ResourceManager.GetObject("_360syncing", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap _360syncingIssues
        {
            get
            {
                object obj = ResourceManager.GetObject("_360syncingIssues", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap ajuda
        {
            get
            {
                object obj = ResourceManager.GetObject("ajuda", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap aliases_de_usuarios
        {
            get
            {
                object obj = ResourceManager.GetObject("aliases_de_usuarios", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap atualizacao_automatica
        {
            get
            {
                object obj = ResourceManager.GetObject("atualizacao_automatica", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap back
        {
            get
            {
                object obj = ResourceManager.GetObject("back", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap codigos_pin
        {
            get
            {
                object obj = ResourceManager.GetObject("codigos_pin", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap conexao_snmp1
        {
            get
            {
                object obj = ResourceManager.GetObject("conexao_snmp1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap configuracao_de_proxy
        {
            get
            {
                object obj = ResourceManager.GetObject("configuracao_de_proxy", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap configurar_autenticacao
        {
            get
            {
                object obj = ResourceManager.GetObject("configurar_autenticacao", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap contas
        {
            get
            {
                object obj = ResourceManager.GetObject("contas", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap credenciais_http
        {
            get
            {
                object obj = ResourceManager.GetObject("credenciais_http", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap credenciais_http1
        {
            get
            {
                object obj = ResourceManager.GetObject("credenciais_http1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap creditos
        {
            get
            {
                object obj = ResourceManager.GetObject("creditos", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap cypress
        {
            get
            {
                object obj = ResourceManager.GetObject("cypress", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap dialog
        {
            get
            {
                object obj = ResourceManager.GetObject("dialog", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap email
        {
            get
            {
                object obj = ResourceManager.GetObject("email", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap formato_padrao
        {
            get
            {
                object obj = ResourceManager.GetObject("formato_padrao", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap grupos
        {
            get
            {
                object obj = ResourceManager.GetObject("grupos", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap ic_config_bk
        {
            get
            {
                object obj = ResourceManager.GetObject("ic_config_bk", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap ic_dns_black_48dp_1x
        {
            get
            {
                object obj = ResourceManager.GetObject("ic_dns_black_48dp_1x", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap ic_list_black_48dp_1x
        {
            get
            {
                object obj = ResourceManager.GetObject("ic_list_black_48dp_1x", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap ic_print_black_48dp_1x
        {
            get
            {
                object obj = ResourceManager.GetObject("ic_print_black_48dp_1x", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap ic_refresh_black_36dp_2x
        {
            get
            {
                object obj = ResourceManager.GetObject("ic_refresh_black_36dp_2x", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap icon_SNMP
        {
            get
            {
                object obj = ResourceManager.GetObject("icon_SNMP", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap icon_mail
        {
            get
            {
                object obj = ResourceManager.GetObject("icon_mail", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap identificadores
        {
            get
            {
                object obj = ResourceManager.GetObject("identificadores", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap importar_erp
        {
            get
            {
                object obj = ResourceManager.GetObject("importar_erp", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap impressora_adicionar1
        {
            get
            {
                object obj = ResourceManager.GetObject("impressora_adicionar1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap impressora_atualizar1
        {
            get
            {
                object obj = ResourceManager.GetObject("impressora_atualizar1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap impressora_excluir1
        {
            get
            {
                object obj = ResourceManager.GetObject("impressora_excluir1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap impressora_propriedades
        {
            get
            {
                object obj = ResourceManager.GetObject("impressora_propriedades", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap impressora_propriedades1
        {
            get
            {
                object obj = ResourceManager.GetObject("impressora_propriedades1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap impressoras_importação__01_2
        {
            get
            {
                object obj = ResourceManager.GetObject("impressoras_importação__01_2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap insert_hyperlink__1_
        {
            get
            {
                object obj = ResourceManager.GetObject("insert_hyperlink__1_", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap integracao_dominios1
        {
            get
            {
                object obj = ResourceManager.GetObject("integracao_dominios1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap ldapsync
        {
            get
            {
                object obj = ResourceManager.GetObject("ldapsync", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap monitorar_dados
        {
            get
            {
                object obj = ResourceManager.GetObject("monitorar_dados", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap novell
        {
            get
            {
                object obj = ResourceManager.GetObject("novell", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap opções
        {
            get
            {
                object obj = ResourceManager.GetObject("opções", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap policy
        {
            get
            {
                object obj = ResourceManager.GetObject("policy", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap printerinfo1
        {
            get
            {
                object obj = ResourceManager.GetObject("printerinfo1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap procuras_configuracao1
        {
            get
            {
                object obj = ResourceManager.GetObject("procuras_configuracao1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap procuras_executar_agora1
        {
            get
            {
                object obj = ResourceManager.GetObject("procuras_executar_agora1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap quota
        {
            get
            {
                object obj = ResourceManager.GetObject("quota", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap recovery1
        {
            get
            {
                object obj = ResourceManager.GetObject("recovery1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap sair
        {
            get
            {
                object obj = ResourceManager.GetObject("sair", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap sap
        {
            get
            {
                object obj = ResourceManager.GetObject("sap", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap selecao_dominio
        {
            get
            {
                object obj = ResourceManager.GetObject("selecao_dominio", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap servidor_configuracao
        {
            get
            {
                object obj = ResourceManager.GetObject("servidor_configuracao", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap servidor_envio_de_dados
        {
            get
            {
                object obj = ResourceManager.GetObject("servidor_envio_de_dados", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap servidor_sincronizar
        {
            get
            {
                object obj = ResourceManager.GetObject("servidor_sincronizar", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap sobre
        {
            get
            {
                object obj = ResourceManager.GetObject("sobre", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap splash_fiery
        {
            get
            {
                object obj = ResourceManager.GetObject("splash_fiery", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap usuarios_por_controlador_de_dominio
        {
            get
            {
                object obj = ResourceManager.GetObject("usuarios_por_controlador_de_dominio", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap usuarios_por_csv
        {
            get
            {
                object obj = ResourceManager.GetObject("usuarios_por_csv", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
