namespace JalvaTec.tormeTro.Host.Business.AdvancedSettings
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;

	using Newtonsoft.Json;

	/// <summary>
	/// Keeps the agent custom parameters as one JSON list under a single parameter name. Each
	/// change reads the whole list, edits it and writes it back; nothing locks between the read and
	/// the write, so concurrent edits can overwrite each other.
	/// </summary>
	public class AgentCustomSettings : Settings
	{
		#region Constants

		private const string DB_AGENT_CUSTOM_PARAMETER_NAME = "AgentCustomParameters";

		#endregion

		#region Public Methods

		/// <summary>
		/// Método responsável por retornar a lista de configurações personalizadas do agente.
		/// </summary>
		/// <returns>Retorna a lista de configurações personalizadas do agente.</returns>
		public static List<AgentCustomParameter> RetrieveAll()
		{
			string value = Parameters.Get(DB_AGENT_CUSTOM_PARAMETER_NAME);

			// An empty or whitespace value is treated as having no parameters.
			if (!string.IsNullOrWhiteSpace(value))
			{
				return AgentCustomSettings.Deserialize(value);
			}

			return new List<AgentCustomParameter>();
		}

		/// <summary>
		/// Names are unique without regard to case; a duplicate throws ArgumentException and leaves
		/// the stored list as it was.
		/// </summary>
		public static void Add(AgentCustomParameter agentCustomParameter)
		{
			// Recupera lista de parâmetros personalizados do agente.
			List<AgentCustomParameter> agentCustomParameters = AgentCustomSettings.RetrieveAll();

			// Verifica se o parâmetro que está sendo adicionado já existe.
			if (agentCustomParameters.FirstOrDefault(p => p.Name.Equals(agentCustomParameter.Name, StringComparison.InvariantCultureIgnoreCase)) != null)
			{
				throw new ArgumentException("O parâmetro " + agentCustomParameter.Name + " já existe no banco de dados.");
			}

			// Adiciona o parâmetro na lista.
			agentCustomParameters.Add(agentCustomParameter);

			AgentCustomSettings.SaveParameters(agentCustomParameters);
		}

		/// <summary>
		/// Finds the parameter by name without regard to case and copies only Value; the stored
		/// name keeps its original casing.
		/// </summary>
		public static void Update(AgentCustomParameter agentCustomParameter)
		{
			// Recupera lista de parâmetros personalizados do agente.
			List<AgentCustomParameter> agentCustomParameters = AgentCustomSettings.RetrieveAll();

			// Recupera o parâmetro que está sendo alterado.
			AgentCustomParameter agentCustomParameterExists = agentCustomParameters.FirstOrDefault(p => p.Name.Equals(agentCustomParameter.Name, StringComparison.InvariantCultureIgnoreCase));

			// Verifica se o parâmetro que está sendo alterado existe.
			if (agentCustomParameterExists == null)
			{
				// The text passed here becomes the parameter name of the exception, not its
				// message.
				throw new ArgumentNullException("O parâmetro " + agentCustomParameter.Name + " não existe no banco de dados.");
			}

			agentCustomParameterExists.Value = agentCustomParameter.Value;

			AgentCustomSettings.SaveParameters(agentCustomParameters);
		}

		/// <summary>
		/// Removes every match without regard to case. An unknown name removes nothing, yet the
		/// list is still saved.
		/// </summary>
		public static void Remove(string agentCustomParameterName)
		{
			// Recupera lista de parâmetros personalizados do agente.
			List<AgentCustomParameter> agentCustomParameters = RetrieveAll();

			// Remove o parâmetro da lista.
			agentCustomParameters.RemoveAll(p => p.Name.Equals(agentCustomParameterName, StringComparison.InvariantCultureIgnoreCase));

			AgentCustomSettings.SaveParameters(agentCustomParameters);
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Public despite sitting among the private helpers; it replaces the whole stored list.
		/// </summary>
		public static void SaveParameters(List<AgentCustomParameter> agentCustomParameters)
		{
			string value = Serialize(agentCustomParameters);

			Parameters.Set(DB_AGENT_CUSTOM_PARAMETER_NAME, value);
		}

		private static List<AgentCustomParameter> Deserialize(string value)
		{
			JsonSerializerSettings jsonSerializerSettings = new JsonSerializerSettings();
			jsonSerializerSettings.Culture = CultureInfo.InvariantCulture;

			return JsonConvert.DeserializeObject<List<AgentCustomParameter>>(value, jsonSerializerSettings);
		}

		private static string Serialize(List<AgentCustomParameter> value)
		{
			JsonSerializerSettings jsonSerializerSettings = new JsonSerializerSettings();
			// Writes $id metadata for each object; Deserialize reads it back with default
			// settings, which still honour $id and $ref.
			jsonSerializerSettings.PreserveReferencesHandling = PreserveReferencesHandling.Objects;
			jsonSerializerSettings.Culture = CultureInfo.InvariantCulture;

			return JsonConvert.SerializeObject(value, jsonSerializerSettings);
		}

		#endregion
	}
}
