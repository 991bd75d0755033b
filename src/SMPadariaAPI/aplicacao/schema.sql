CREATE DATABASE 'localhost:/var/lib/firebird/3.0/data/sm.fdb' USER 'SYSDBA' PASSWORD 'masterkey';

CREATE TABLE clientes (id_cliente INTEGER NOT NULL PRIMARY KEY, nome VARCHAR(60));
CREATE TABLE produtos (id_produto INTEGER NOT NULL PRIMARY KEY, descricao VARCHAR(60));
CREATE TABLE orcamentos (id_orcamento INTEGER NOT NULL PRIMARY KEY, id_cliente INTEGER, descricao VARCHAR(60),
    hora_entrega TIME, data_pedido DATE, impresso SMALLINT DEFAULT 0 NOT NULL);
CREATE TABLE itens_orcamento (id_orcamento INTEGER, id_produto INTEGER, quantidade NUMERIC(9,3));
