CREATE TABLE {Name} (
  scope_name varchar(100) PRIMARY KEY,
  scope_id varchar(36) NOT NULL,
  scope_config text NOT NULL,
  scope_knowledge text
)
